/*
 * Drives the warehouse features end to end by sending their commands and queries through
 * StandInProgram.SendAsync after a sign-in. Results are checked through further queries, or
 * through SQL run with ExecuteAsync and QueryAsync. Most tests share one program and its database,
 * so each makes its own units, groups, stores and products with distinct names or ids, and filters
 * or uses Contains where other tests' rows may appear. Document tests lean on WareHouseDocuments,
 * which sets up a store, product, correspondent and an in and an out type, and fills
 * CreateFactorCommand or UpdateFactorCommand through FillAsync. The asserted quantities, prices
 * and costs are derived by the program from those documents.
 */
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentTypeParent.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.FinanceDepartmentGroup.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.InventoryTaking.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ManualRial.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Inventory.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Rial.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocumentItem.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;
using Microsoft.AspNetCore.Hosting;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The WareHouse feature areas run from the program's start on the stand-in: requests with no
/// route go through the started program's IMediator in a signed-in scope.
/// </summary>
public class WareHouseModuleTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// xUnit builds one StandInProgram for the whole class and hands it to every test, so rows
    /// written by one test remain visible to the others.
    /// </summary>
    private readonly StandInProgram _program;

    public WareHouseModuleTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Only the sign-in is wanted; the client it yields is disposed at once, and the later
    /// SendAsync calls go through the program, not through that client.
    /// </summary>
    private async Task SignInAsync() => (await SignedIn.CreateClientAsync(_program)).Dispose();

    [Fact]
    public async Task Units_are_made_read_updated_and_listed()
    {
        await SignInAsync();
        // Data is the new unit's code, used below to update and read the unit back.
        var kilo = (await _program.SendAsync(new CreateUnitCommand { Name = "Kilo", DecimalCount = 3 })).Data;
        var box = (await _program.SendAsync(new CreateUnitCommand { Name = "Box", DecimalCount = 0, Summary = "carton" })).Data;
        Assert.NotEqual(kilo, box);

        await _program.SendAsync(new UpdateUnitCommand { Code = box, Name = "Big box", DecimalCount = 0 });
        Assert.Equal("Big box", (await _program.SendAsync(new GetUnitQuery { Code = box })).Data.Name);
        // Other tests add units to the same database, so names are checked with Contains rather
        // than compared as a whole list.
        var items = (await _program.SendAsync(new GetUnitItemsQuery())).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Kilo", items);
        Assert.Contains("Big box", items);

        // The name alone, equal to the unit made above, is refused; the duplicate-name rule runs
        // before anything is written, and ValidationException carries it in its Message.
        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateUnitCommand { Name = "Kilo" }));
        Assert.Contains("نام واحد تکراری است", error.Message);
    }

    [Fact]
    public async Task Product_groups_are_made_under_a_parent_and_listed()
    {
        await SignInAsync();
        // The ids are one, two and three characters long for the three levels; the list below
        // joins them root first.
        var food = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Food", Id = "1" })).Data;
        var fruit = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Fruit", ParentCode = food, Id = "07" })).Data;
        var apple = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Apple", ParentCode = fruit, Id = "003" })).Data;
        var pear = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Pear", ParentCode = fruit, Id = "004" })).Data;
        Assert.NotEqual(food, fruit);
        // Groups go three levels deep at most.
        var deep = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateProductGroupCommand { Name = "Red apple", ParentCode = apple }));
        Assert.Contains("سه سطح", deep.Message);
        // The tree's items are its leaves, each with its parents' ids before its own.
        var items = (await _program.SendAsync(new GetProductGroupItemsQuery())).Data.Result.Where(x => new[] { food, fruit, apple, pear }.Contains(x.Code));
        // Food and Fruit have children, so only the leaves come back. Apple's id is "1" + "07" +
        // "003" = "107003", and pear's is "107004". The expected order follows apple getting the
        // smaller code, being made first.
        Assert.Equal(new[] { (apple, "107003"), (pear, "107004") }, items.Select(x => (x.Code, x.Id)).OrderBy(x => x.Code));

        var read = (await _program.SendAsync(new GetProductGroupQuery { Code = fruit })).Data;
        Assert.Equal("Fruit", read.Name);
        var all = (await _program.SendAsync(new GetAllProductGroupQuery())).Data.Select(x => x.Name).ToList();
        Assert.Contains("Food", all);
        Assert.Contains("Fruit", all);

        // Parent code 0 means no parent.
        var drinks = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Drinks", ParentCode = 0 })).Data;
        // The stored parent reads back as null, not as 0.
        Assert.Null((await _program.SendAsync(new GetProductGroupQuery { Code = drinks })).Data.ParentCode);
    }

    [Fact]
    public async Task Stores_are_made_and_listed()
    {
        await SignInAsync();
        // Main is open to all products and all users, so it needs no user list.
        var main = (await _program.SendAsync(new CreateStoreCommand { Name = "Main", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        // With IsAllUserCredit false, the store is given its users explicitly, here the user with
        // code 1.
        var shop = (await _program.SendAsync(new CreateStoreCommand { Name = "Shop", StoreType = StoreType.Shop, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = false, Users = new List<int> { 1 } })).Data;
        Assert.NotEqual(main, shop);

        Assert.Equal("Shop", (await _program.SendAsync(new GetStoreQuery { Code = shop })).Data.Name);
        var all = (await _program.SendAsync(new GetAllStoreQuery())).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Main", all);
        Assert.Contains("Shop", all);
    }

    /// <summary>
    /// Makes a fresh unit and top-level group for a test and returns both codes.
    /// </summary>
    private async Task<(long Unit, long Group)> UnitAndGroupAsync()
    {
        // The first 8 hex digits of a new Guid make each name distinct. Repeated calls therefore
        // do not trip the duplicate unit name rule, nor the duplicate group name rule under the
        // same parent.
        var unit = (await _program.SendAsync(new CreateUnitCommand { Name = "Unit " + Guid.NewGuid().ToString("N")[..8], DecimalCount = 0 })).Data;
        var group = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Group " + Guid.NewGuid().ToString("N")[..8] })).Data;
        return (unit, group);
    }

    [Fact]
    public async Task Products_are_made_with_barcodes_and_read_back()
    {
        await SignInAsync();
        var (unit, group) = await UnitAndGroupAsync();
        var tea = (await _program.SendAsync(new CreateProductCommand { Name = "Tea", Id = "PTEA", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, CanSale = true, SalePrice = 1200, Barcodes = new List<string> { "6260001" } })).Data;
        var rice = (await _program.SendAsync(new CreateProductCommand { Name = "Rice", Id = "PRICE", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, CanSale = true, SalePrice = 900 })).Data;
        Assert.NotEqual(tea, rice);

        var read = (await _program.SendAsync(new GetProductQuery { Code = tea })).Data;
        Assert.Equal("Tea", read.Name);
        Assert.Equal(unit, read.UnitCode);
        // The group is new to this test, so exactly its two products are listed; sorting removes
        // any dependence on the query's order.
        var all = (await _program.SendAsync(new GetAllProductQuery { GroupCode = group })).Data.Result.Select(x => x.Name).ToList();
        Assert.Equal(new[] { "Rice", "Tea" }, all.OrderBy(x => x));

        // Read by its barcode in a store, at its price list's price.
        var store = (await _program.SendAsync(new CreateStoreCommand { Name = "Counter", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        // The price list row for tea in its unit sets 1500, which is what the barcode read below
        // returns instead of the product's SalePrice of 1200.
        await _program.SendAsync(new UpdatePriceListCommand { PriceList = [new PriceListCommandDto { ProductCode = tea, UnitCode = unit, Price0 = 1500 }] });
        var price = (await _program.SendAsync(new GetProductPriceByBarcodeQuery { StoreCode = store, Barcode = "6260001" })).Data;
        Assert.Equal((tea, "Tea", 1500m), (price.Code, price.Name, price.Price));
        // A product the price list doesn't hold is left unpriced; the others are still priced.
        var priced = (await _program.SendAsync(new GetProductPriceByIdQuery { Products = [new ProductPriceOnlyDto { Id = "PNONE", UnitCode = unit }, new ProductPriceOnlyDto { Id = "PTEA", UnitCode = unit }] })).Data;
        Assert.Equal(new[] { 0m, 1500m }, priced.Select(x => x.Price));
        // Priced in a unit it has no price row for, it costs nothing, and the rest of the batch is priced.
        var (box, _) = await UnitAndGroupAsync();
        // Tea in the new unit has no price row and gets 0, while tea in its own unit still gets
        // 1500.
        var pricedByUnit = (await _program.SendAsync(new CalculateProductPriceQuery { Date = new DateTime(2025, 3, 1), Products = [new() { Code = tea, UnitCode = box }, new() { Code = tea, UnitCode = unit }] })).Data;
        Assert.Equal(new[] { 0m, 1500m }, pricedByUnit.Select(x => x.Price));

        // A product id already taken is refused.
        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateProductCommand { Name = "Tea 2", Id = "PTEA", UnitCode = unit, GroupCode = group, TaxTypeCode = 1 }));
        Assert.Contains("شناسه کالا تکراری است", error.Message);
    }

    /// <summary>The program with its web root in its own data folder, holding the product pictures' folder as the shipped web root does.</summary>
    private sealed class SiteInDataFolder : StandInProgram
    {
        /// <summary>
        /// Keeps the base configuration and then moves only the web root.
        /// </summary>
        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            base.ConfigureWebHost(builder);
            // CreateDirectory makes DataFolder/wwwroot/Images/Product and returns the Product
            // folder. Two Parent steps give wwwroot, which becomes the web root, so the picture
            // folder exists before any product is saved.
            builder.UseWebRoot(Directory.CreateDirectory(Path.Combine(DataFolder, "wwwroot", "Images", "Product")).Parent!.Parent!.FullName);
        }
    }

    [Fact]
    public async Task A_products_picture_is_written_where_the_site_shows_it_replaced_cleared_and_deleted_with_it()
    {
        // A separate program instance, disposed at the end, so the changed web root does not
        // affect the shared one.
        using var site = new SiteInDataFolder();
        // The client stays open to fetch the picture as the site serves it.
        using var client = await SignedIn.CreateClientAsync(site);
        var unit = (await site.SendAsync(new CreateUnitCommand { Name = "Piece", DecimalCount = 0 })).Data;
        var group = (await site.SendAsync(new CreateProductGroupCommand { Name = "Pictured" })).Data;
        var folder = Path.Combine(site.DataFolder, "wwwroot", "Images", "Product");
        // The picture's bytes are written as PCAKE.jpg, named by the product's Id rather than its
        // code; OkAsync's result serves as the product code for the updates below.
        var code = await site.OkAsync(new CreateProductCommand { Name = "Cake", Id = "PCAKE", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, PicThumb = [0xFF, 0xD8, 1] });
        // A product saved without a picture writes no file, so the folder holds exactly Cake's
        // picture.
        await site.OkAsync(new CreateProductCommand { Name = "Bread", Id = "PBREAD", UnitCode = unit, GroupCode = group, TaxTypeCode = 1 });
        Assert.Equal(new[] { Path.Combine(folder, "PCAKE.jpg") }, Directory.GetFiles(folder));
        // The file under the web root is served at /Images/Product/ with the same bytes.
        Assert.Equal(new byte[] { 0xFF, 0xD8, 1 }, await client.GetByteArrayAsync("/Images/Product/PCAKE.jpg"));

        // Saving new bytes overwrites the same file.
        await site.OkAsync(new UpdateProductCommand { Code = code, Name = "Cake", Id = "PCAKE", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, PicThumb = [0xFF, 0xD8, 2] });
        Assert.Equal(new byte[] { 0xFF, 0xD8, 2 }, await client.GetByteArrayAsync("/Images/Product/PCAKE.jpg"));

        // An update with no PicThumb removes the stored file rather than keeping the old one.
        await site.OkAsync(new UpdateProductCommand { Code = code, Name = "Cake", Id = "PCAKE", UnitCode = unit, GroupCode = group, TaxTypeCode = 1 });
        Assert.Empty(Directory.GetFiles(folder));

        // Deleted with a picture, the product takes its picture with it.
        await site.OkAsync(new UpdateProductCommand { Code = code, Name = "Cake", Id = "PCAKE", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, PicThumb = [0xFF, 0xD8, 3] });
        Assert.Equal(new byte[] { 0xFF, 0xD8, 3 }, await client.GetByteArrayAsync("/Images/Product/PCAKE.jpg"));
        // OkAsync returns the delete's result, which is true.
        Assert.True(await site.OkAsync(new DeleteProductCommand { Ids = ["PCAKE"] }));
        Assert.Empty(Directory.GetFiles(folder));
        // The site's not-found answer: TokenMiddleware sends a GET that ends in 404 on to /Error404.
        var gone = await client.GetAsync("/Images/Product/PCAKE.jpg");
        // HttpStatusCode.Found is 302; the Location must end in /Error404.
        Assert.Equal((System.Net.HttpStatusCode.Found, true), (gone.StatusCode, gone.Headers.Location?.OriginalString.EndsWith("/Error404")));
    }

    [Fact]
    public async Task Document_types_are_made_under_their_parent_models()
    {
        await SignInAsync();
        // Lists the parent models offered when IsSale is false: 14 is among them and 1 is not.
        var parents = (await _program.SendAsync(new GetDocumentTypeParentItemsQuery { IsSale = false })).Data.Result.Select(x => x.Code).ToList();
        Assert.Contains(14, parents);
        Assert.DoesNotContain(1, parents);

        // Sale is made under parent 1 and transfer under parent 14, one from each side of that
        // split.
        var sale = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Shop sale", ParentCode = 1, StateInOut = StateInOut.Out, IsDocumentable = true, IsInventoryEffectable = true, IsActive = true })).Data;
        var transfer = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Transfer out", ParentCode = 14, StateInOut = StateInOut.Out, IsInventoryEffectable = true, IsActive = true })).Data;
        Assert.NotEqual(sale, transfer);

        // GetDocumentTypeQuery takes an int code, so the created code is cast.
        Assert.Equal("Shop sale", (await _program.SendAsync(new GetDocumentTypeQuery { Code = (int)sale })).Data.Name);
        // A type follows its parent's side: the non-sale list holds the transfer but not the sale.
        var store = (await _program.SendAsync(new GetDocumentTypeItemsQuery { IsSale = false })).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Transfer out", store);
        Assert.DoesNotContain("Shop sale", store);

        // Parent 99 is not a known parent model; only a non-empty error list is asserted.
        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateDocumentTypeCommand { Name = "Unknown", ParentCode = 99 }));
        Assert.NotEmpty(error.Errors);
    }

    [Fact]
    public async Task Default_summaries_and_modifiers_are_made_and_listed()
    {
        await SignInAsync();
        var hot = (await _program.SendAsync(new CreateDefaultSummaryCommand { Name = "Hot" })).Data;
        var cold = (await _program.SendAsync(new CreateDefaultSummaryCommand { Name = "Cold" })).Data;
        Assert.NotEqual(hot, cold);
        var summaries = (await _program.SendAsync(new GetAllDefaultSummaryQuery())).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Hot", summaries);
        Assert.Contains("Cold", summaries);

        // A modifier is made with its detail rows in one command, one of them marked as the
        // default.
        var sauce = (await _program.SendAsync(new CreateModifierCommand
        {
            Name = "Sauce",
            Details = new[] { new ModifierDetailParamDto { Name = "Ketchup", Price = 10 }, new ModifierDetailParamDto { Name = "Mayo", Price = 15, IsDefault = true } },
        })).Data;
        var modifier = (await _program.SendAsync(new GetModifierQuery { Code = sauce })).Data;
        Assert.Equal("Sauce", modifier.Name);
        // Both detail rows are read back with the modifier; they are sorted, as their order is not
        // asserted.
        Assert.Equal(new[] { "Ketchup", "Mayo" }, modifier.Details.Select(x => x.Name).OrderBy(x => x));
    }

    [Fact]
    public async Task A_year_without_documents_numbers_from_one_and_has_nothing_to_cost()
    {
        await SignInAsync();
        // The type is new, so it has no documents of its own.
        var type = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Receipt", ParentCode = 15, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true })).Data;
        // The next number of a type with no documents is 1.
        Assert.Equal(1, (await _program.SendAsync(new GetMaxWareHouseDocumentNumberQuery { DocumentTypeCode = (int)type })).Data);

        // With no certained document of this type, the query returns null rather than an empty
        // value.
        Assert.Null((await _program.SendAsync(new GetLastCertainedDocumentQuery { ToDate = new DateTime(2025, 3, 1), DocumentTypeCodes = new[] { (int)type } })).Data);
        Assert.Empty((await _program.SendAsync(new GetAllManualRialQuery { Type = 1 })).Data.Result);
        Assert.Empty((await _program.SendAsync(new GetAllWareHoueInBaseOnPurchaseQuery())).Data.Result);
        Assert.Empty((await _program.SendAsync(new GetAllWareHouseInBySaleReturnQuery())).Data.Result);
        // Filtering by the new type keeps other tests' document lines out.
        Assert.Empty((await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, IsSaleDocument = false, DocumentTypeCode = (int)type })).Data.Result);

        // Costing a line that no document holds is refused by the validator.
        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new UpdateRialCommand { ItemCode = 404, ProductCodes = new long[0] }));
        Assert.Contains("فاکتور وجود ندارد", error.Message);
    }

    [Fact]
    public async Task Label_templates_are_made_and_listed()
    {
        await SignInAsync();
        var small = (await _program.SendAsync(new CreateProductLabelPrintTemplateCommand { Name = "Small", LabelWidth = 40, LabelHeight = 20, StandardCode = 1, PaperTypeCode = 0 })).Data;
        // PaperWidth keeps its fraction; the read-back below compares 210.5 exactly.
        var large = (await _program.SendAsync(new CreateProductLabelPrintTemplateCommand { Name = "Large", LabelWidth = 80, LabelHeight = 40, StandardCode = 2, PaperTypeCode = 1, PaperWidth = 210.5m })).Data;
        Assert.NotEqual(small, large);

        var read = (await _program.SendAsync(new GetProductLabelPrintTemplateQuery { Code = large })).Data;
        // The large template's label width and paper width read back as made.
        Assert.Equal(80, read.LabelWidth);
        Assert.Equal(210.5m, read.PaperWidth);
        var items = (await _program.SendAsync(new GetProductLabelPrintTemplateItemsQuery())).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Small", items);
        Assert.Contains("Large", items);
    }

    [Fact]
    public async Task Finance_department_groups_are_read_from_the_tax_product_types()
    {
        await SignInAsync();
        // The tax office's product types are loaded by the operator; no command of the program makes them.
        await _program.ExecuteAsync("INSERT INTO ValtelixPlusExtDbApp.dbo.Gn_TaxKalaType (ID, title) VALUES (1, N'Goods'), (2, N'Services')");
        var items = (await _program.SendAsync(new GetFinanceDepartmentGroupItemsQuery())).Data.Result.Select(x => x.Name).ToList();
        // Exactly these two names are expected, so the query reads every row of that table.
        Assert.Equal(new[] { "Goods", "Services" }, items.OrderBy(x => x));
    }

    [Fact]
    public async Task Resetting_a_stock_count_clears_its_tags_only()
    {
        await SignInAsync();
        // Stock counts and their tags come from the counting devices; no command of the program makes them.
        await _program.ExecuteAsync("INSERT INTO An_Tag (CodeDore, CodeKala, FirstCount, SecondCount) VALUES (7, 1, 5, 6), (7, 2, 3, NULL), (8, 1, 9, 9)");
        // The command reports success as true.
        Assert.True((await _program.SendAsync(new ResetInventoryTakingTagCountCommand { InventoryTakingCode = 7 })).Data);
        // ORDER BY Code gives insertion order, so the rows line up with the three inserted above.
        var counts = (await _program.QueryAsync<(long Dore, decimal? First)>("SELECT CodeDore, FirstCount FROM An_Tag ORDER BY Code")).ToList();
        // Both rows of count 7 lose their first count, including the one that held 5; count 8
        // keeps its 9.
        Assert.Equal(new (long, decimal?)[] { (7, null), (7, null), (8, 9m) }, counts);
    }

    [Fact]
    public async Task Stock_is_asked_for_by_product_id_with_or_without_a_variant()
    {
        await SignInAsync();
        var (unit, group) = await UnitAndGroupAsync();
        var store = (await _program.SendAsync(new CreateStoreCommand { Name = "Stock", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        // Only salt is linked to the store; sugar is not.
        var salt = (await _program.SendAsync(new CreateProductCommand { Name = "Salt", Id = "PSALT", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, Stores = new List<long> { store } })).Data;
        var sugar = (await _program.SendAsync(new CreateProductCommand { Name = "Sugar", Id = "PSUGAR", UnitCode = unit, GroupCode = group, TaxTypeCode = 1 })).Data;

        // An id's variant part (after '-') is dropped; nothing has moved yet, so no balance.
        var stock = (await _program.SendAsync(new GetInventoryQuery { StoreCode = store, ToDate = new DateTime(2025, 3, 1), ProductIds = new[] { "PSALT-2", "PSUGAR" } })).Data.ToList();
        // Both products come back, so the query does not require the product to be linked to the
        // store.
        Assert.Equal(new[] { salt, sugar }, stock.Select(x => x.ProductCode).OrderBy(x => x));
        Assert.All(stock, x => Assert.Equal(unit, x.MainUnitCode));
        // With no document moving them, Inventory is null rather than 0.
        Assert.All(stock, x => Assert.Null(x.Inventory));
        // An id that names no product is passed over.
        var known = (await _program.SendAsync(new GetInventoryQuery { StoreCode = store, ToDate = new DateTime(2025, 3, 1), ProductIds = new[] { "PNOSUCH", "PSALT" } })).Data;
        // PNOSUCH yields no row, so a single result remains, for salt.
        Assert.Equal(salt, Assert.Single(known).ProductCode);
    }

    [Fact]
    public async Task Group_names_are_unique_under_one_parent_and_a_group_with_products_takes_no_subgroup()
    {
        await SignInAsync();
        // The group from UnitAndGroupAsync is named drinks here and serves as a second parent.
        var (unit, drinks) = await UnitAndGroupAsync();
        var snacks = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Snacks" })).Data;
        // The same name under another parent is taken; under the same parent it is refused.
        await _program.SendAsync(new CreateProductGroupCommand { Name = "Hot", ParentCode = snacks });
        await _program.SendAsync(new CreateProductGroupCommand { Name = "Hot", ParentCode = drinks });
        // The third Hot under snacks collides with the first and is refused with the
        // duplicate-name message.
        var duplicate = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateProductGroupCommand { Name = "Hot", ParentCode = snacks }));
        Assert.Contains("نام گروه کالا تکراری است", duplicate.Message);

        var (_, juices) = await UnitAndGroupAsync();
        // Orange puts a product in the juices group.
        await _program.SendAsync(new CreateProductCommand { Name = "Orange", Id = "PORANGE", UnitCode = unit, GroupCode = juices, TaxTypeCode = 1 });
        // A group that holds products cannot become a parent; the refusal is found in Errors.
        var linked = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateProductGroupCommand { Name = "Fresh", ParentCode = juices }));
        Assert.Contains(linked.Errors, x => x.ErrorMessage.Contains("سرگروه دارای کالا می باشد"));
        // Parent 9999 names no group, so a missing-parent error is reported.
        var unknown = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateProductGroupCommand { Name = "Fresh", ParentCode = 9999 }));
        Assert.Contains(unknown.Errors, x => x.ErrorMessage.Contains("سرگروه وجود ندارد"));
    }

    [Fact]
    public async Task What_a_product_uses_or_is_used_by_is_not_deleted()
    {
        await SignInAsync();
        var (unit, group) = await UnitAndGroupAsync();
        // The spare unit is given to no product, so it can be deleted below.
        var spare = (await _program.SendAsync(new CreateUnitCommand { Name = "Spare unit" })).Data;
        // With IsAllProductCredit false, products are linked to the store one by one; honey is
        // linked below.
        var store = (await _program.SendAsync(new CreateStoreCommand { Name = "Linked", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = false, IsAllUserCredit = true })).Data;
        var honey = (await _program.SendAsync(new CreateProductCommand { Name = "Honey", Id = "PHONEY", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, Stores = new List<long> { store } })).Data;
        var jam = (await _program.SendAsync(new CreateProductCommand { Name = "Jam", Id = "PJAM", UnitCode = unit, GroupCode = group, TaxTypeCode = 1 })).Data;

        // The unit is used by both products, so deleting it is refused.
        var unitInUse = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteUnitCommand { Code = unit }));
        Assert.Contains("امکان حذف وجود ندارد", unitInUse.Message);
        // The store has a linked product, so deleting it is refused.
        var storeInUse = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteStoreCommand { Code = store }));
        Assert.Contains(storeInUse.Errors, x => x.ErrorMessage.Contains("انبار دارای کالا می باشد"));

        // A product counted in a stock count stays; one nothing uses goes.
        await _program.ExecuteAsync("INSERT INTO An_Tag (CodeDore, CodeKala, FirstCount) VALUES (1, @Code, 2)", new { Code = honey });
        // Honey is refused because of the tag row, though nothing else uses it.
        var counted = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteProductCommand { Ids = new List<string> { "PHONEY" } }));
        Assert.Contains("در شمارش تگ استفاده شده", counted.Message);
        // Jam has no tag and no link, so it goes.
        await _program.SendAsync(new DeleteProductCommand { Ids = new List<string> { "PJAM" } });
        await _program.SendAsync(new DeleteUnitCommand { Code = spare });
        // Only honey is left in the group.
        Assert.Equal(new[] { "Honey" }, (await _program.SendAsync(new GetAllProductQuery { GroupCode = group })).Data.Result.Select(x => x.Name));
        // Deleted rows read back as null Data rather than throwing.
        Assert.Null((await _program.SendAsync(new GetUnitQuery { Code = spare })).Data);
        Assert.Null((await _program.SendAsync(new GetProductQuery { Code = jam })).Data);
    }

    [Fact]
    public async Task Warehouse_documents_are_made_in_and_out_and_read_back()
    {
        await SignInAsync();
        // Each document test passes its own product id, since ids must be unique and the database
        // is shared.
        var stock = await WareHouseDocuments.SetUpAsync(_program, "PFLOUR");
        // MakeAsync returns the new document's serial.
        var first = await stock.MakeAsync(stock.Receipt, new DateTime(2024, 5, 1), 10, 1000);
        var second = await stock.MakeAsync(stock.Receipt, new DateTime(2024, 5, 2), 5, 600);
        var issue = await stock.MakeAsync(stock.Issue, new DateTime(2024, 5, 3), 4, 800);
        Assert.Equal(3, new[] { first, second, issue }.Distinct().Count());

        // Lines are ordered by serial, the order the receipts were made in.
        var received = (await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, DocumentTypeCode = stock.Receipt })).Data.Result.OrderBy(x => x.DocumentSerial).ToList();
        Assert.Equal(new[] { 10m, 5m }, received.Select(x => x.Qty));
        // Price is SumPrice / Qty: 1000 / 10 = 100 and 600 / 5 = 120.
        Assert.Equal(new[] { 100m, 120m }, received.Select(x => x.Price));
        // The new receipt type numbers its documents from 1.
        Assert.Equal(new long[] { 1, 2 }, received.Select(x => x.DocumentNumber));
        var inventory = (await _program.SendAsync(new GetInventoryQuery { StoreCode = stock.Store, ToDate = new DateTime(2024, 5, 31), ProductIds = new[] { "PFLOUR" } })).Data.Single();
        // 10 + 5 received and 4 issued leave 11 by the end of May.
        Assert.Equal(11m, inventory.Inventory);

        // Taking out more than the store holds on that date is refused, and nothing is written.
        var error = await Assert.ThrowsAsync<ValidationException>(() => stock.MakeAsync(stock.Issue, new DateTime(2024, 5, 4), 12, 800));
        Assert.Contains("کافی نمی باشد", error.Message);
        // Only the first issue exists, so the refused one wrote no line.
        Assert.Single((await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, DocumentTypeCode = stock.Issue })).Data.Result);
    }

    [Fact]
    public async Task The_warehouse_document_command_names_products_by_id_and_the_base_factor_completes_them()
    {
        await SignInAsync();
        var stock = await WareHouseDocuments.SetUpAsync(_program, "PPEPPER");
        // The product's unit is read back, since the document lines name it.
        var unit = (await _program.SendAsync(new GetProductQuery { Code = stock.Product })).Data.UnitCode;
        // Builds the warehouse document command, which names the product by its Id string, unlike
        // FillAsync, which sends the product itself.
        CreateWareHouseDocumentCommand Document(int type, int day, decimal qty, decimal sumPrice, string productId = "PPEPPER") => new()
        {
            DocumentTypeCode = type, Date = new DateTime(2024, 6, day), Time = "09:00:00", StoreCode = stock.Store, CorrespondentCode = stock.Correspondent,
            CurrencyTypeCode = 1, CurrencyRate = 1, Summary = "",
            Items = new[] { new WareHouseDocumentItemParamDto { Index = 1, ProductId = productId, UnitCode = unit, Qty = qty, QtyInMainUnit = qty, SumPrice = sumPrice } }
        };

        // Data is the new document's serial, compared with DocumentSerial below.
        var receipt = (await _program.SendAsync(Document(stock.Receipt, 1, 8, 400))).Data;
        var issue = (await _program.SendAsync(Document(stock.Issue, 2, 3, 300))).Data;
        Assert.NotEqual(receipt, issue);
        var received = Assert.Single((await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, DocumentTypeCode = stock.Receipt })).Data.Result);
        // Price is 400 / 8 = 50.
        Assert.Equal((receipt, 8m, 50m), (received.DocumentSerial, received.Qty, received.Price));
        var inventory = (await _program.SendAsync(new GetInventoryQuery { StoreCode = stock.Store, ToDate = new DateTime(2024, 6, 30), ProductIds = new[] { "PPEPPER" } })).Data.Single();
        // 8 received and 3 issued leave 5.
        Assert.Equal(5m, inventory.Inventory);

        // A product id that no product has is refused at its row.
        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(Document(stock.Receipt, 3, 1, 10, "NOSUCH")));
        // The error names the row by its Index, 1 here.
        Assert.Contains("ردیف 1 شناسه کالا درست وارد نشده است", error.Message);
    }

    [Fact]
    public async Task Documents_are_renumbered_by_date_then_cancelled_or_deleted()
    {
        await SignInAsync();
        var stock = await WareHouseDocuments.SetUpAsync(_program, "PSOAP");
        // The later-dated document is made first, so it takes number 1.
        var later = await stock.MakeAsync(stock.Receipt, new DateTime(2024, 8, 5), 3, 300);
        var earlier = await stock.MakeAsync(stock.Receipt, new DateTime(2024, 8, 1), 7, 700);
        async Task<Dictionary<long, long>> NumbersAsync() =>
            (await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, DocumentTypeCode = stock.Receipt })).Data.Result.ToDictionary(x => x.DocumentSerial, x => x.DocumentNumber);
        // Numbers follow creation order at first: later is 1 and earlier is 2.
        Assert.Equal(new Dictionary<long, long> { [later] = 1, [earlier] = 2 }, await NumbersAsync());

        // The preview and the renumbering number the documents from 100 in date order.
        var preview = (await _program.SendAsync(new GetSortedWareHouseDocumentQuery { StartNumber = 100, FromDate = new DateTime(2024, 8, 1), DocumentTypeCodes = new[] { stock.Receipt } })).Data.Result;
        Assert.Equal(new Dictionary<long, long> { [earlier] = 100, [later] = 101 }, preview.ToDictionary(x => x.Serial, x => x.NewNumber));
        await _program.SendAsync(new SortWareHouseDocumentCommand { StartNumber = 100, FromDate = new DateTime(2024, 8, 1), DocumentTypeCodes = new[] { stock.Receipt } });
        // The renumbering stores exactly the previewed numbers.
        Assert.Equal(new Dictionary<long, long> { [earlier] = 100, [later] = 101 }, await NumbersAsync());

        // A cancelled document stays but moves no stock; a deleted one goes.
        await _program.SendAsync(new CancelWareHouseDocumentCommand { Serials = new[] { later }, FiscalYear = 1403 });
        var inventory = (await _program.SendAsync(new GetInventoryQuery { StoreCode = stock.Store, ToDate = new DateTime(2024, 8, 31), ProductIds = new[] { "PSOAP" } })).Data.Single();
        Assert.Equal(7m, inventory.Inventory);
        // Deleting the earlier document removes its line, so only the cancelled one is listed.
        await _program.SendAsync(new DeleteWareHouseDocumentCommand { Serials = new[] { earlier } });
        Assert.Equal(new[] { later }, (await NumbersAsync()).Keys);

        // A serial no document has is refused by name.
        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteWareHouseDocumentCommand { Serials = new[] { 9999L } }));
        Assert.Contains("سریال شماره 9999 وجود ندارد", error.Message);
    }

    [Fact]
    public async Task A_transfer_out_makes_its_receipt_in_the_other_store_and_goes_with_it()
    {
        await SignInAsync();
        var stock = await WareHouseDocuments.SetUpAsync(_program, "PRICE2");
        // The other store receives the transfer.
        var other = (await _program.SendAsync(new CreateStoreCommand { Name = "Other PRICE2", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        // The transfer type is an out type under parent 14.
        var transfer = (int)(await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Transfer PRICE2", ParentCode = 14, StateInOut = StateInOut.Out, IsInventoryEffectable = true, IsActive = true })).Data;
        // The setting names the type of the receipt made for a transfer; the receipt found below
        // in the other store carries stock.Receipt's type.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarSanadMoadelEnteghalAnbar", Value = stock.Receipt.ToString() });
        // Puts 10 units in the first store so 4 can go out.
        await stock.MakeAsync(stock.Receipt, new DateTime(2024, 9, 1), 10, 1000);

        // A transfer names the store it goes to.
        var error = await Assert.ThrowsAsync<ValidationException>(() => stock.MakeAsync(transfer, new DateTime(2024, 9, 2), 4, 400));
        Assert.Contains("انبار طرف مقابل انتخاب نشده است", error.Message);
        // With toStore, the transfer saves and returns its serial.
        var serial = await stock.MakeAsync(transfer, new DateTime(2024, 9, 2), 4, 400, toStore: other);

        async Task<decimal?> StockAsync(long store) => (await _program.SendAsync(new GetInventoryQuery { StoreCode = store, ToDate = new DateTime(2024, 9, 30), ProductIds = new[] { "PRICE2" } })).Data.Single().Inventory;
        // 10 - 4 = 6 remain, and the other store shows the 4 received.
        Assert.Equal(6m, await StockAsync(stock.Store));
        Assert.Equal(4m, await StockAsync(other));
        var received = (await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, DocumentTypeCode = stock.Receipt })).Data.Result.Single(x => x.StoreCode == other);
        var sent = (await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, Serials = new[] { serial } })).Data.Result.Single();
        // The receipt's line points back to the transfer line through BaseCode.
        Assert.Equal(sent.Code, received.BaseCode);

        // Deleting the transfer deletes the receipt made from it.
        await _program.SendAsync(new DeleteWareHouseDocumentCommand { Serials = new[] { serial } });
        // The other store is left with no movement, so its Inventory is null again; the first
        // store is back to 10.
        Assert.Null(await StockAsync(other));
        Assert.Equal(10m, await StockAsync(stock.Store));
    }

    [Fact]
    public async Task A_certained_document_is_neither_renumbered_nor_deleted_until_taken_back()
    {
        await SignInAsync();
        var stock = await WareHouseDocuments.SetUpAsync(_program, "POIL");
        var first = await stock.MakeAsync(stock.Receipt, new DateTime(2024, 10, 1), 2, 200);
        var second = await stock.MakeAsync(stock.Receipt, new DateTime(2024, 10, 2), 3, 300);

        // Marks only the first document as certained.
        await _program.SendAsync(new ChangeFactorCertainedStateCommand { Serials = new[] { first }, IsCertained = true });
        var header = (await _program.SendAsync(new GetFactorHeaderQuery { Serial = first, FiscalYear = 1403 })).Data;
        Assert.True(header.IsCertained);
        // The header's SumPrice is the 200 the line was made with.
        Assert.Equal(200m, header.SumPrice);
        // With ToDate at Dec 1, the last certained receipt is the first, numbered 1.
        Assert.Equal(1, (await _program.SendAsync(new GetLastCertainedDocumentQuery { ToDate = new DateTime(2024, 12, 1), DocumentTypeCodes = new[] { stock.Receipt } })).Data.Number);
        // A ToDate equal to the document's own date does not find it.
        Assert.Null((await _program.SendAsync(new GetLastCertainedDocumentQuery { ToDate = new DateTime(2024, 10, 1), DocumentTypeCodes = new[] { stock.Receipt } })).Data);

        // Renumbering from Oct 1 would touch the certained document, so it is refused and the
        // message names its serial.
        var sort = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new SortWareHouseDocumentCommand { StartNumber = 10, FromDate = new DateTime(2024, 10, 1), DocumentTypeCodes = new[] { stock.Receipt } }));
        Assert.Contains($"اسناد به سریال های {first} قطعی شده اند", sort.Message);
        // The delete is refused for the pair because the first is certained, though the second is
        // not.
        var delete = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteWareHouseDocumentCommand { Serials = new[] { first, second } }));
        Assert.Contains($"سریال شماره {first} در وضعیت قطعی قرار دارد", delete.Message);

        // Once the first is taken back to uncertained, both can be deleted.
        await _program.SendAsync(new ChangeFactorCertainedStateCommand { Serials = new[] { first }, IsCertained = false });
        await _program.SendAsync(new DeleteWareHouseDocumentCommand { Serials = new[] { first, second } });
        Assert.Empty((await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, DocumentTypeCode = stock.Receipt })).Data.Result);
    }

    [Fact]
    public async Task A_document_is_changed_with_a_line_changed_and_a_line_added()
    {
        await SignInAsync();
        var stock = await WareHouseDocuments.SetUpAsync(_program, "PTEA2");
        // One receipt line of 10 for 1000.
        var serial = await stock.MakeAsync(stock.Receipt, new DateTime(2024, 11, 1), 10, 1000);
        // Reads the document's lines ordered by line code.
        async Task<List<WareHouseDocumentItemLongDto>> LinesAsync() =>
            (await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, Serials = new[] { serial } })).Data.Result.OrderBy(x => x.Code).ToList();
        var line = (await LinesAsync()).Single();
        // Asked before the save, the stored line a new list leaves out is the one the save would remove.
        var dropped = (await _program.SendAsync(new GetDeletedProductsInFactorQuery { Serial = serial, FiscalYear = 1403, Items = new[] { new FactorItemParamDto { Index = 1 } } })).Data.Single();
        // The dropped line is reported with its code and the product name given by SetUpAsync.
        Assert.Equal((line.Code, "Product PTEA2"), (dropped.Code, dropped.ProductName));

        // The first tuple carries the stored line's code and changes it; the second has code 0,
        // which FillAsync sends as null, so it is added.
        await stock.UpdateAsync(serial, stock.Receipt, new DateTime(2024, 11, 2), (line.Code, 6, 660), (0, 2, 200));
        var lines = await LinesAsync();
        Assert.Equal(new[] { 6m, 2m }, lines.Select(x => x.Qty));
        // 660 / 6 = 110 and 200 / 2 = 100.
        Assert.Equal(new[] { 110m, 100m }, lines.Select(x => x.Price));
        // The changed line keeps its code, so it was updated in place rather than replaced.
        Assert.Equal(line.Code, lines[0].Code);
        // GetRizFactorQuery reads the same two line codes.
        Assert.Equal(lines.Select(x => x.Code), (await _program.SendAsync(new GetRizFactorQuery { Serial = serial, FiscalYear = 1403 })).Data.Select(x => x.Code).OrderBy(x => x));
        var header = (await _program.SendAsync(new GetFactorHeaderQuery { Serial = serial, FiscalYear = 1403 })).Data;
        // Only the date part is compared, as the header can also carry the time.
        Assert.Equal(new DateTime(2024, 11, 2), header.Date.Date);
        // The number sent back by UpdateAsync is kept: still 1.
        Assert.Equal(1, header.Number);
    }

    [Fact]
    public async Task Numbers_run_per_type_or_per_parent_model_by_the_tax_payers_numbering()
    {
        await SignInAsync();
        var stock = await WareHouseDocuments.SetUpAsync(_program, "PSALT2");
        // A second in type under the same parent model as stock.Receipt.
        var other = (int)(await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Receipt B PSALT2", ParentCode = 15, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true })).Data;
        await stock.MakeAsync(stock.Receipt, new DateTime(2024, 12, 1), 1, 100);
        await stock.MakeAsync(stock.Receipt, new DateTime(2024, 12, 1), 1, 100);
        await stock.MakeAsync(other, new DateTime(2024, 12, 1), 1, 100);
        async Task<long> NextAsync(int type) => (await _program.SendAsync(new GetMaxWareHouseDocumentNumberQuery { DocumentTypeCode = type })).Data;
        // Counted per type: two receipts give next 3, and one document of the other type gives
        // next 2.
        Assert.Equal((3, 2), (await NextAsync(stock.Receipt), await NextAsync(other)));

        // Numbered the tax payers' way (TaxCodeing 2), the types of one parent model share one run, and a new
        // document takes its next number.
        await _program.SendAsync(new SetKeyValueCommand { Key = "TaxCodeing", Value = "2" });
        try
        {
            // Under one parent the three documents share one run, so both types' next number is 3.
            Assert.Equal((3, 3), (await NextAsync(stock.Receipt), await NextAsync(other)));
            var serial = await stock.MakeAsync(other, new DateTime(2024, 12, 2), 1, 100);
            // The new document takes that number, 3, though its own type had only one document
            // before.
            Assert.Equal(3, (await _program.SendAsync(new GetFactorHeaderQuery { Serial = serial, FiscalYear = 1403 })).Data.Number);
        }
        finally
        {
            // The shared program's settings outlive this test, so the value is put back to 0 even
            // when an assertion fails.
            await _program.SendAsync(new SetKeyValueCommand { Key = "TaxCodeing", Value = "0" });
        }
    }

    [Fact]
    public async Task Costing_an_output_takes_its_inputs_first_in_first_out_or_at_their_average()
    {
        await SignInAsync();
        var stock = await WareHouseDocuments.SetUpAsync(_program, "PBEANS");
        // Two receipts of 10: the first at 100 a unit, the second at 200.
        await stock.MakeAsync(stock.Receipt, new DateTime(2024, 6, 1), 10, 1000);
        await stock.MakeAsync(stock.Receipt, new DateTime(2024, 6, 2), 10, 2000);
        // The first issue takes 15, and the second takes 2.
        var fifo = await stock.MakeAsync(stock.Issue, new DateTime(2024, 6, 3), 15, 4500);
        var average = await stock.MakeAsync(stock.Issue, new DateTime(2024, 6, 4), 2, 600);

        // Each document made here has one line, so Single reads it.
        async Task<WareHouseDocumentItemLongDto> LineAsync(long serial) =>
            (await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, Serials = new[] { serial } })).Data.Result.Single();

        // "1": first in, first out - the first receipt's 10 at 100 and 5 of the second's at 200; the receipts are
        // costed at their own price first.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarReyaliType", Value = "1" });
        var line = await LineAsync(fifo);
        // With IsUpdateIn set, the receipts up to ToDate are costed as well as the issue line.
        await _program.SendAsync(new UpdateRialCommand { ItemCode = line.Code, IsUpdateIn = true, ToDate = new DateTime(2024, 6, 30), ProductCodes = new[] { stock.Product } });
        // 10 × 100 + 5 × 200 = 1000 + 1000 = 2000.
        Assert.Equal(2000m, (await LineAsync(fifo)).PrimeCost);
        var receipts = (await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, DocumentTypeCode = stock.Receipt })).Data.Result;
        // Each receipt is costed at its own total: 1000 and 2000.
        Assert.Equal(new[] { 1000m, 2000m }, receipts.Select(x => x.PrimeCost).OrderBy(x => x));

        // Any other setting: the average of the inputs up to the line's date, 3000 / 20 a unit.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarReyaliType", Value = "0" });
        // Costs the second issue under the average setting, without IsUpdateIn.
        await _program.SendAsync(new UpdateRialCommand { ItemCode = (await LineAsync(average)).Code, ProductCodes = new[] { stock.Product } });
        // (1000 + 2000) / 20 = 150 a unit, times 2 = 300.
        Assert.Equal(300m, (await LineAsync(average)).PrimeCost);

        // A line already costed is left as it is.
        await _program.SendAsync(new UpdateRialCommand { ItemCode = line.Code, ProductCodes = new[] { stock.Product } });
        // The first issue keeps 2000 rather than being recosted at 150 × 15 = 2250.
        Assert.Equal(2000m, (await LineAsync(fifo)).PrimeCost);
    }

    [Fact]
    public async Task Costing_the_inputs_leaves_the_items_of_an_earlier_fiscal_year_as_they_are()
    {
        await SignInAsync();
        var stock = await WareHouseDocuments.SetUpAsync(_program, "PLENTIL");
        // The receipt kept in the current year.
        await stock.MakeAsync(stock.Receipt, new DateTime(2024, 6, 1), 10, 1000);
        // A receipt of 10 for 3000, moved to the previous year below.
        var earlier = await stock.MakeAsync(stock.Receipt, new DateTime(2024, 4, 1), 10, 3000);
        // Moved to the year before, unvalued as a year not yet closed leaves it.
        await _program.ExecuteAsync("UPDATE Factor SET SalMali = 1402, DateM = '2024-03-01' WHERE SalMali = 1403 AND Code = @Serial; UPDATE RizFactor SET SalMali = 1402, GeymatTamamShodeh = 0 WHERE SalMali = 1403 AND Factor_No = @Serial", new { Serial = earlier });
        // The issue is costed with the inputs up to June 30.
        var issue = await stock.MakeAsync(stock.Issue, new DateTime(2024, 6, 3), 5, 500);
        var line = (await _program.SendAsync(new GetAllWareHouseDocumentItemQuery { FiscalYear = 1403, Serials = new[] { issue } })).Data.Result.Single();

        await _program.SendAsync(new UpdateRialCommand { ItemCode = line.Code, IsUpdateIn = true, ToDate = new DateTime(2024, 6, 30), ProductCodes = new[] { stock.Product } });
        // The line in year 1402 still has GeymatTamamShodeh 0 after the inputs are costed.
        Assert.Equal(0m, (await _program.QueryAsync<decimal>("SELECT GeymatTamamShodeh FROM RizFactor WHERE SalMali = 1402 AND Factor_No = @Serial", new { Serial = earlier })).Single());
    }
}

/// <summary>
/// A store, a product, a correspondent and an in and an out document type, and documents made of them through the
/// program's base factor command, as the warehouse screens send it (the type and product as their queries read them).
/// </summary>
internal sealed class WareHouseDocuments
{
    /// <summary>
    /// The program every document is sent through.
    /// </summary>
    private readonly StandInProgram _program;
    /// <summary>
    /// The codes are set only by SetUpAsync, through the private init setters.
    /// </summary>
    public long Store { get; private init; }
    public long Product { get; private init; }
    public long Correspondent { get; private init; }
    /// <summary>
    /// Receipt and Issue hold document type codes cast to int, the type GetDocumentTypeQuery takes.
    /// </summary>
    public int Receipt { get; private init; }
    public int Issue { get; private init; }

    /// <summary>
    /// Private, so SetUpAsync is the only way to build an instance.
    /// </summary>
    private WareHouseDocuments(StandInProgram program) => _program = program;

    public static async Task<WareHouseDocuments> SetUpAsync(StandInProgram program, string productId)
    {
        // The product id is reused as a suffix so every name made here is distinct for each test.
        var tag = productId;
        var unit = (await program.SendAsync(new CreateUnitCommand { Name = "Unit " + tag, DecimalCount = 0 })).Data;
        var group = (await program.SendAsync(new CreateProductGroupCommand { Name = "Group " + tag })).Data;
        var store = (await program.SendAsync(new CreateStoreCommand { Name = "Store " + tag, StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        // The product id is given as passed; a repeated id would be refused as a duplicate.
        var product = (await program.SendAsync(new CreateProductCommand { Name = "Product " + tag, Id = productId, UnitCode = unit, GroupCode = group, TaxTypeCode = 1, CanSale = true })).Data;
        // The in type is made under parent 15 and the out type under parent 1.
        var receipt = (await program.SendAsync(new CreateDocumentTypeCommand { Name = "Receipt " + tag, ParentCode = 15, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true })).Data;
        var issue = (await program.SendAsync(new CreateDocumentTypeCommand { Name = "Issue " + tag, ParentCode = 1, StateInOut = StateInOut.Out, IsInventoryEffectable = true, IsActive = true })).Data;
        // The supplier is General's correspondent, made as an audience (no detail account of its own).
        var correspondent = (await program.SendAsync(new CreateAudienceCommand { FirstName = "Supplier", LastName = tag, IsActive = true })).Data;
        // Keeps the created codes; the two type codes are cast to int.
        return new WareHouseDocuments(program) { Store = store, Product = product, Correspondent = correspondent, Receipt = (int)receipt, Issue = (int)issue };
    }

    /// <summary>
    /// Makes a one-line document; its code 0 means new, serialNumber goes to the line's
    /// ProductSerialNumber, and toStore is the transfer's receiving store. The result is the
    /// document's serial.
    /// </summary>
    public async Task<long> MakeAsync(int documentType, DateTime date, decimal qty, decimal sumPrice, string? serialNumber = null, long? toStore = null) =>
        (await _program.SendAsync(await FillAsync(new CreateFactorCommand(), documentType, date, new[] { (0L, qty, sumPrice) }, serialNumber, toStore))).Data;

    /// <summary>The document's lines made anew: a line with a code is the stored line changed, one without is added.</summary>
    public async Task UpdateAsync(long serial, int documentType, DateTime date, params (long Code, decimal Qty, decimal SumPrice)[] lines)
    {
        // No product serial number and no receiving store are sent on an update.
        var command = await FillAsync(new UpdateFactorCommand(), documentType, date, lines, null, null);
        // Set after FillAsync, which does not touch Serial.
        command.Serial = serial;
        // The screen sends the document's number back as it shows it.
        command.Number = (await _program.SendAsync(new GetFactorHeaderQuery { Serial = serial, FiscalYear = 1403 })).Data.Number;
        await _program.SendAsync(command);
    }

    /// <summary>
    /// The constraint lets FillAsync fill the common fields of both the create and the update
    /// commands.
    /// </summary>
    private async Task<T> FillAsync<T>(T command, int documentType, DateTime date, IEnumerable<(long Code, decimal Qty, decimal SumPrice)> lines, string? serialNumber, long? toStore)
        where T : FactorParamDto
    {
        // The type and product are read through their queries and sent as those queries return
        // them.
        var type = (await _program.SendAsync(new GetDocumentTypeQuery { Code = documentType })).Data;
        var product = (await _program.SendAsync(new GetProductQuery { Code = Product })).Data;
        // Every document goes into fiscal year 1403, the year the tests' queries read.
        command.FiscalYear = 1403;
        command.Date = date;
        command.Time = "10:00:00";
        command.DocumentType = type;
        // Only the code is set on the store, correspondent and currency objects.
        command.Store = new StoreDto { Code = Store };
        command.ToStoreCode = toStore;
        command.Correspondent = new CorrespondentDto { Code = Correspondent };
        command.CurrencyType = new CurrencyTypeDto { Code = 1 };
        command.CurrencyRate = 1;
        command.SaleSystemCode = 1;
        command.IsExecuteValtelixRobot = false;
        // No secondary units are sent.
        command.SecondaryUnits = [];
        // Index runs from 1 in the order the lines are given; it is the row number that validation
        // errors name.
        command.Items = lines.Select((line, i) => new FactorItemParamDto
        {
            Code = line.Code > 0 ? line.Code : null,
            Index = i + 1,
            Product = new FactorItemProductParamDto { Code = Product, Id = product.Id, Name = product.Name, UnitCode = product.UnitCode, CanSale = true, CanReturn = true },
            UnitCode = product.UnitCode,
            Qty = line.Qty,
            QtyInMainUnit = line.Qty,
            Ratio = 1,
            SumPrice = line.SumPrice,
            ProductSerialNumber = serialNumber,
        }).ToList();
        // The same command object is returned, now filled.
        return command;
    }
}
