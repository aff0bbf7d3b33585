using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Queries;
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
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The WareHouse feature areas run from the program's start on the stand-in: requests with no
/// route go through the started program's IMediator in a signed-in scope.
/// </summary>
public class WareHouseModuleTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public WareHouseModuleTests(StandInProgram program) => _program = program;

    private async Task SignInAsync() => (await SignedIn.CreateClientAsync(_program)).Dispose();

    [Fact]
    public async Task Units_are_made_read_updated_and_listed()
    {
        await SignInAsync();
        var kilo = (await _program.SendAsync(new CreateUnitCommand { Name = "Kilo", DecimalCount = 3 })).Data;
        var box = (await _program.SendAsync(new CreateUnitCommand { Name = "Box", DecimalCount = 0, Summary = "carton" })).Data;
        Assert.NotEqual(kilo, box);

        await _program.SendAsync(new UpdateUnitCommand { Code = box, Name = "Big box", DecimalCount = 0 });
        Assert.Equal("Big box", (await _program.SendAsync(new GetUnitQuery { Code = box })).Data.Name);
        var items = (await _program.SendAsync(new GetUnitItemsQuery())).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Kilo", items);
        Assert.Contains("Big box", items);

        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateUnitCommand { Name = "Kilo" }));
        Assert.Contains("نام واحد تکراری است", error.Message);
    }

    [Fact]
    public async Task Product_groups_are_made_under_a_parent_and_listed()
    {
        await SignInAsync();
        var food = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Food" })).Data;
        var fruit = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Fruit", ParentCode = food })).Data;
        Assert.NotEqual(food, fruit);

        var read = (await _program.SendAsync(new GetProductGroupQuery { Code = fruit })).Data;
        Assert.Equal("Fruit", read.Name);
        var all = (await _program.SendAsync(new GetAllProductGroupQuery())).Data.Select(x => x.Name).ToList();
        Assert.Contains("Food", all);
        Assert.Contains("Fruit", all);
    }

    [Fact]
    public async Task Stores_are_made_and_listed()
    {
        await SignInAsync();
        var main = (await _program.SendAsync(new CreateStoreCommand { Name = "Main", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        var shop = (await _program.SendAsync(new CreateStoreCommand { Name = "Shop", StoreType = StoreType.Shop, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = false, Users = new List<int> { 1 } })).Data;
        Assert.NotEqual(main, shop);

        Assert.Equal("Shop", (await _program.SendAsync(new GetStoreQuery { Code = shop })).Data.Name);
        var all = (await _program.SendAsync(new GetAllStoreQuery())).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Main", all);
        Assert.Contains("Shop", all);
    }

    private async Task<(long Unit, long Group)> UnitAndGroupAsync()
    {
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
        var all = (await _program.SendAsync(new GetAllProductQuery { GroupCode = group })).Data.Result.Select(x => x.Name).ToList();
        Assert.Equal(new[] { "Rice", "Tea" }, all.OrderBy(x => x));

        // A product id already taken is refused.
        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateProductCommand { Name = "Tea 2", Id = "PTEA", UnitCode = unit, GroupCode = group, TaxTypeCode = 1 }));
        Assert.Contains("شناسه کالا تکراری است", error.Message);
    }

    [Fact]
    public async Task Document_types_are_made_under_their_parent_models()
    {
        await SignInAsync();
        var parents = (await _program.SendAsync(new GetDocumentTypeParentItemsQuery { IsSale = false })).Data.Result.Select(x => x.Code).ToList();
        Assert.Contains(14, parents);
        Assert.DoesNotContain(1, parents);

        var sale = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Shop sale", ParentCode = 1, StateInOut = StateInOut.Out, IsDocumentable = true, IsInventoryEffectable = true, IsActive = true })).Data;
        var transfer = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Transfer out", ParentCode = 14, StateInOut = StateInOut.Out, IsInventoryEffectable = true, IsActive = true })).Data;
        Assert.NotEqual(sale, transfer);

        Assert.Equal("Shop sale", (await _program.SendAsync(new GetDocumentTypeQuery { Code = (int)sale })).Data.Name);
        var store = (await _program.SendAsync(new GetDocumentTypeItemsQuery { IsSale = false })).Data.Result.Select(x => x.Name).ToList();
        Assert.Contains("Transfer out", store);
        Assert.DoesNotContain("Shop sale", store);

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

        var sauce = (await _program.SendAsync(new CreateModifierCommand
        {
            Name = "Sauce",
            Details = new[] { new ModifierDetailParamDto { Name = "Ketchup", Price = 10 }, new ModifierDetailParamDto { Name = "Mayo", Price = 15, IsDefault = true } },
        })).Data;
        var modifier = (await _program.SendAsync(new GetModifierQuery { Code = sauce })).Data;
        Assert.Equal("Sauce", modifier.Name);
        Assert.Equal(new[] { "Ketchup", "Mayo" }, modifier.Details.Select(x => x.Name).OrderBy(x => x));
    }

    [Fact]
    public async Task A_year_without_documents_numbers_from_one_and_has_nothing_to_cost()
    {
        await SignInAsync();
        var type = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Receipt", ParentCode = 15, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true })).Data;
        Assert.Equal(1, (await _program.SendAsync(new GetMaxWareHouseDocumentNumberQuery { DocumentTypeCode = (int)type })).Data);

        Assert.Null((await _program.SendAsync(new GetLastCertainedDocumentQuery { ToDate = new DateTime(2025, 3, 1), DocumentTypeCodes = new[] { (int)type } })).Data);
        Assert.Empty((await _program.SendAsync(new GetAllManualRialQuery { Type = 1 })).Data.Result);
        Assert.Empty((await _program.SendAsync(new GetAllWareHoueInBaseOnPurchaseQuery())).Data.Result);
        Assert.Empty((await _program.SendAsync(new GetAllWareHouseInBySaleReturnQuery())).Data.Result);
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
        var large = (await _program.SendAsync(new CreateProductLabelPrintTemplateCommand { Name = "Large", LabelWidth = 80, LabelHeight = 40, StandardCode = 2, PaperTypeCode = 1, PaperWidth = 210.5m })).Data;
        Assert.NotEqual(small, large);

        var read = (await _program.SendAsync(new GetProductLabelPrintTemplateQuery { Code = large })).Data;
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
        Assert.Equal(new[] { "Goods", "Services" }, items.OrderBy(x => x));
    }

    [Fact]
    public async Task Resetting_a_stock_count_clears_its_tags_only()
    {
        await SignInAsync();
        // Stock counts and their tags come from the counting devices; no command of the program makes them.
        await _program.ExecuteAsync("INSERT INTO An_Tag (CodeDore, CodeKala, FirstCount, SecondCount) VALUES (7, 1, 5, 6), (7, 2, 3, NULL), (8, 1, 9, 9)");
        Assert.True((await _program.SendAsync(new ResetInventoryTakingTagCountCommand { InventoryTakingCode = 7 })).Data);
        var counts = (await _program.QueryAsync<(long Dore, decimal? First)>("SELECT CodeDore, FirstCount FROM An_Tag ORDER BY Code")).ToList();
        Assert.Equal(new (long, decimal?)[] { (7, null), (7, null), (8, 9m) }, counts);
    }

    [Fact]
    public async Task Stock_is_asked_for_by_product_id_with_or_without_a_variant()
    {
        await SignInAsync();
        var (unit, group) = await UnitAndGroupAsync();
        var store = (await _program.SendAsync(new CreateStoreCommand { Name = "Stock", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        var salt = (await _program.SendAsync(new CreateProductCommand { Name = "Salt", Id = "PSALT", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, Stores = new List<long> { store } })).Data;
        var sugar = (await _program.SendAsync(new CreateProductCommand { Name = "Sugar", Id = "PSUGAR", UnitCode = unit, GroupCode = group, TaxTypeCode = 1 })).Data;

        // An id's variant part (after '-') is dropped; nothing has moved yet, so no balance.
        var stock = (await _program.SendAsync(new GetInventoryQuery { StoreCode = store, ToDate = new DateTime(2025, 3, 1), ProductIds = new[] { "PSALT-2", "PSUGAR" } })).Data.ToList();
        Assert.Equal(new[] { salt, sugar }, stock.Select(x => x.ProductCode).OrderBy(x => x));
        Assert.All(stock, x => Assert.Equal(unit, x.MainUnitCode));
        Assert.All(stock, x => Assert.Null(x.Inventory));
    }

    [Fact]
    public async Task Group_names_are_unique_under_one_parent_and_a_group_with_products_takes_no_subgroup()
    {
        await SignInAsync();
        var (unit, drinks) = await UnitAndGroupAsync();
        var snacks = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Snacks" })).Data;
        // The same name under another parent is taken; under the same parent it is refused.
        await _program.SendAsync(new CreateProductGroupCommand { Name = "Hot", ParentCode = snacks });
        await _program.SendAsync(new CreateProductGroupCommand { Name = "Hot", ParentCode = drinks });
        var duplicate = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateProductGroupCommand { Name = "Hot", ParentCode = snacks }));
        Assert.Contains("نام گروه کالا تکراری است", duplicate.Message);

        var (_, juices) = await UnitAndGroupAsync();
        await _program.SendAsync(new CreateProductCommand { Name = "Orange", Id = "PORANGE", UnitCode = unit, GroupCode = juices, TaxTypeCode = 1 });
        var linked = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateProductGroupCommand { Name = "Fresh", ParentCode = juices }));
        Assert.Contains(linked.Errors, x => x.ErrorMessage.Contains("سرگروه دارای کالا می باشد"));
        var unknown = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateProductGroupCommand { Name = "Fresh", ParentCode = 9999 }));
        Assert.Contains(unknown.Errors, x => x.ErrorMessage.Contains("سرگروه وجود ندارد"));
    }

    [Fact]
    public async Task What_a_product_uses_or_is_used_by_is_not_deleted()
    {
        await SignInAsync();
        var (unit, group) = await UnitAndGroupAsync();
        var spare = (await _program.SendAsync(new CreateUnitCommand { Name = "Spare unit" })).Data;
        var store = (await _program.SendAsync(new CreateStoreCommand { Name = "Linked", StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = false, IsAllUserCredit = true })).Data;
        var honey = (await _program.SendAsync(new CreateProductCommand { Name = "Honey", Id = "PHONEY", UnitCode = unit, GroupCode = group, TaxTypeCode = 1, Stores = new List<long> { store } })).Data;
        await _program.SendAsync(new CreateProductCommand { Name = "Jam", Id = "PJAM", UnitCode = unit, GroupCode = group, TaxTypeCode = 1 });

        var unitInUse = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteUnitCommand { Code = unit }));
        Assert.Contains("امکان حذف وجود ندارد", unitInUse.Message);
        var storeInUse = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteStoreCommand { Code = store }));
        Assert.Contains(storeInUse.Errors, x => x.ErrorMessage.Contains("انبار دارای کالا می باشد"));

        // A product counted in a stock count stays; one nothing uses goes.
        await _program.ExecuteAsync("INSERT INTO An_Tag (CodeDore, CodeKala, FirstCount) VALUES (1, @Code, 2)", new { Code = honey });
        var counted = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteProductCommand { Ids = new List<string> { "PHONEY" } }));
        Assert.Contains("در شمارش تگ استفاده شده", counted.Message);
        await _program.SendAsync(new DeleteProductCommand { Ids = new List<string> { "PJAM" } });
        await _program.SendAsync(new DeleteUnitCommand { Code = spare });
        Assert.Equal(new[] { "Honey" }, (await _program.SendAsync(new GetAllProductQuery { GroupCode = group })).Data.Result.Select(x => x.Name));
        Assert.Null((await _program.SendAsync(new GetUnitQuery { Code = spare })).Data);
    }
}
