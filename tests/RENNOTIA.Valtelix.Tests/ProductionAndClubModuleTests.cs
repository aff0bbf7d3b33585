/*
 * Runs the production, translation, notice and customer-club command and query handlers end to end
 * against one program fixture that all tests in the class share, so rows written by one test stay
 * visible to the others. Each test first calls SignInWithProductsAsync. It signs in, builds a
 * unit, group, store and three products on first use only, and loads their codes into fields.
 * Handlers are reached through _program.SendAsync, whose answer carries Error, Message and Data,
 * or through _program.OkAsync, which hands back the data itself. Raw SQL through QueryAsync and
 * ExecuteAsync seeds tables or checks what the handlers wrote.
 */
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Commands;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyLink.Queries;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Commands;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupQuery.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupSetting.Commands;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Commands;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Commands;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Queries;
using RENNOTIA.Valtelix.Application.Features.Notify.Queries;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands;
using RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Queries;
using RENNOTIA.Valtelix.Application.Features.Translation.Language.Commands;
using RENNOTIA.Valtelix.Application.Features.Translation.Language.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.Features.Production.CostType.Commands;
using RENNOTIA.Valtelix.Application.Features.Production.CostType.Queries;
using RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;
using RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;
using RENNOTIA.Valtelix.Application.Features.Production.Formula.Commands;
using RENNOTIA.Valtelix.Application.Features.Production.Formula.Queries;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;
using RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;
using RENNOTIA.Valtelix.Application.Features.Production.Request.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Enums.Production;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// xUnit builds a new instance of this class for each test but passes every one the same fixture,
/// so database rows outlive each test while the code fields below do not. Many checks therefore
/// filter lists on the codes or ids a test made itself, or use Contains rather than Single, so they
/// hold whichever test ran first.
/// </summary>
public class ProductionAndClubModuleTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// The one fixture shared by the class; every helper and test sends commands and queries, runs
    /// SQL and reads or changes the login info through it.
    /// </summary>
    private readonly StandInProgram _program;

    /// <summary>
    /// The product, unit and store fields start at zero for each new test instance, which is why
    /// every test calls SignInWithProductsAsync to reload them before using Cake, Flour, Sugar, Kg
    /// or Main.
    /// </summary>
    public ProductionAndClubModuleTests(StandInProgram program) => _program = program;

    /// <summary>The products (cake, flour, sugar), their unit (kg, two decimals) and the store that production reads.</summary>
    private long Cake, Flour, Sugar, Kg, Main;

    /// <summary>
    /// Signs in, with the products, their unit and group and a store made once for the class through the WareHouse
    /// module's commands.
    /// </summary>
    private async Task SignInWithProductsAsync()
    {
        (await SignedIn.CreateClientAsync(_program)).Dispose();
        // Only the first test to run finds no product with id P101 and so builds the unit, group,
        // store and products. Every later test skips this block and only rereads the codes, since
        // the rows are still in the shared database.
        if (!(await _program.QueryAsync<long>("SELECT Code FROM Kala WHERE Shenaseh = 'P101'")).Any())
        {
            // The unit's code comes back as the answer and becomes every product's UnitCode, so
            // the Kg read back from the Kala table below equals it.
            var unit = await _program.OkAsync(new CreateUnitCommand { Name = "kg", DecimalCount = 2 });
            // One product group holds all three products; its code is only passed on to the
            // product commands.
            var group = await _program.OkAsync(new CreateProductGroupCommand { Name = "Bakery goods" });
            // The only store these tests make. The lookup by its name at the end of the method
            // expects exactly one such row.
            await _program.OkAsync(new CreateStoreCommand { Name = "Main store", StoreType = RENNOTIA.Valtelix.Application.Enums.StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true });
            // Each product is saleable at 1000. The forecast tests later price flour's default
            // sale at this 1000, while sugar's variant gets its own price list row.
            foreach (var (id, name) in new[] { ("P101", "Cake"), ("P102", "Flour"), ("P103", "Sugar") })
                await _program.OkAsync(new CreateProductCommand { Name = name, Id = id, UnitCode = unit, GroupCode = group, TaxTypeCode = 1, CanSale = true, SalePrice = 1000 });
        }
        // Ordering by Shenaseh puts P101, P102 and P103 at indexes 0, 1 and 2, which the next line
        // maps to Cake, Flour and Sugar. Kg is taken from the cake's Unit column, which the three
        // products share.
        var products = (await _program.QueryAsync<(string Id, long Code, long Unit)>("SELECT Shenaseh, Code, Unit FROM Kala WHERE Shenaseh IN ('P101', 'P102', 'P103') ORDER BY Shenaseh")).ToArray();
        (Cake, Flour, Sugar, Kg) = (products[0].Code, products[1].Code, products[2].Code, products[0].Unit);
        // Single throws if the store is missing or two stores carry this name, so a second
        // creation of it would fail every later test here.
        Main = (await _program.QueryAsync<long>("SELECT Code FROM Anbar WHERE Name = N'Main store'")).Single();
    }

    /// <summary>A document of the type given, as the screens send it to the base factor, its lines in kg out of or into the main store.</summary>
    private async Task<long> DocumentAsync(long documentType, DateTime date, long correspondent, params (long Code, string Id, decimal Qty, decimal Sum)[] lines) => await _program.OkAsync(new CreateFactorCommand
    {
        FiscalYear = 1403, Date = date, Time = "10:00:00", DocumentType = await _program.OkAsync(new GetDocumentTypeQuery { Code = (int)documentType }), Store = new StoreDto { Code = Main },
        Correspondent = new CorrespondentDto { Code = correspondent }, CurrencyType = new CurrencyTypeDto { Code = 1 }, CurrencyRate = 1, SaleSystemCode = 1, IsExecuteValtelixRobot = false, SecondaryUnits = [],
        Items = lines.Select((x, i) => new FactorItemParamDto
        {
            Index = i + 1, UnitCode = Kg, Qty = x.Qty, QtyInMainUnit = x.Qty, Ratio = 1, SumPrice = x.Sum,
            Product = new FactorItemProductParamDto { Code = x.Code, Id = x.Id, Name = x.Id, UnitCode = Kg, CanSale = true, CanReturn = true }
        }).ToList()
    });

    /// <summary>A customer, made through General's correspondent command in a group of its own.</summary>
    private async Task<long> CustomerAsync(string name, string mobile)
    {
        // Each customer gets a correspondent group of its own, named after it, with no users
        // listed and credit open to all users.
        var group = await _program.OkAsync(new CreateCorrespondentGroupCommand { Name = name + " group", IsAllUserCredit = true, Users = Array.Empty<int>() });
        // Returns the new correspondent's code. Tests pass it as a document's or a request's
        // correspondent and compare it with what an order reads back.
        return await _program.OkAsync(new CreateCorrespondentCommand { FirstName = name, LastName = "", GroupCode = group, MobileNo = mobile, IsActive = true, IsAudience = true });
    }

    /// <summary>
    /// Round trip of the cost type commands. Two creates give distinct codes, an update renames the
    /// first, and a delete removes only the one it names.
    /// </summary>
    [Fact]
    public async Task Cost_types_are_made_read_updated_and_deleted()
    {
        await SignInWithProductsAsync();
        // SendAsync keeps the whole answer, so Error and Message can be checked; its Data is the
        // new cost type's code.
        var first = await _program.SendAsync(new CreateCostTypeCommand { Name = "Labour", Summary = "hands" });
        var second = await _program.SendAsync(new CreateCostTypeCommand { Name = "Power", Summary = "" });
        // The message is printed by xUnit only when the create reported an error, which makes such
        // a failure readable.
        Assert.False(first.Error, first.Message);
        Assert.NotEqual(first.Data, second.Data);

        // Only the first cost type is renamed, so the name read back by its code shows that the
        // update reached the right row.
        await _program.SendAsync(new UpdateCostTypeCommand { Code = first.Data, Name = "Labour 2", Summary = "x" });
        Assert.Equal("Labour 2", (await _program.SendAsync(new GetCostTypeQuery { Code = first.Data })).Data.Name);

        // Deleting the second must leave the first in the full list and drop the second, which
        // shows that the delete acts on its code alone.
        await _program.SendAsync(new DeleteCostTypeCommand { Code = second.Data });
        // The list is read with PageNo -1, as the paged list queries here are.
        var all = (await _program.SendAsync(new GetAllCostTypeQuery { PageNo = -1 })).Data.Result;
        Assert.Contains(all, x => x.Code == first.Data);
        Assert.DoesNotContain(all, x => x.Code == second.Data);
    }

    /// <summary>
    /// Requests are created for cake and sugar and read back one by one and through the filtered
    /// list, with their remaining quantity.
    /// </summary>
    [Fact]
    public async Task Requests_are_made_and_listed_with_their_remainder()
    {
        await SignInWithProductsAsync();
        // The request's Data is its code. Nothing is produced against it, so its remainder below
        // equals the full 10.
        var first = await _program.SendAsync(new CreateRequestCommand { ProductCode = Cake, UnitCode = Kg, Qty = 10, Summary = "a", TrackingCode = "T1" });
        var second = await _program.SendAsync(new CreateRequestCommand { ProductCode = Sugar, UnitCode = Kg, Qty = 4, Summary = "b", TrackingCode = "T2" });
        Assert.False(first.Error, first.Message);

        // The read by code returns the request joined to its product.
        var read = (await _program.SendAsync(new GetRequestQuery { Code = first.Data })).Data;
        // The product comes back by its id P101, not by the cake's numeric code.
        Assert.Equal("P101", read.ProductId);
        Assert.Equal(10, read.QtyRemained);
        // Filtered to requests of sugar with quantity left. Only this test makes sugar requests,
        // so exactly the second one is listed.
        var listed = (await _program.SendAsync(new GetAllRequestQuery { HasRemained = true, ProductCode = Sugar, PageNo = -1 })).Data.Result;
        Assert.Equal(second.Data, Assert.Single(listed).Code);

        // The validator: a request with no quantity is refused.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateRequestCommand { ProductCode = Cake, UnitCode = Kg, Qty = 0 }));
    }

    /// <summary>
    /// A formula is created, given two supplies and read back, supplies included; a delete that
    /// names no formula is refused.
    /// </summary>
    [Fact]
    public async Task Formulas_are_made_with_supplies_and_read_back()
    {
        await SignInWithProductsAsync();
        // The formula's Data is its serial, under which its supplies are saved and read.
        var formula = await _program.SendAsync(new CreateFormulaCommand { Name = "Cake v1", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, Version = "1", Summary = "", RegDate = new DateTime(2024, 5, 1) });
        Assert.False(formula.Error, formula.Message);
        // Price is a string: a plain amount as here, or a keyword such as @Average_Buy, @Last_Buy
        // or @Default_Sale, which the forecast tests resolve.
        var saved = await _program.SendAsync(new SaveFormulaSupplyListCommand
        {
            Serial = formula.Data,
            List = new[]
            {
                new FormulaSupplyParamDto { ProductCode = Flour, UnitCode = Kg, Qty = 2, StoreCode = Main, Summary = "", Price = "100" },
                new FormulaSupplyParamDto { ProductCode = Sugar, UnitCode = Kg, Qty = 1, StoreCode = Main, Summary = "", Price = "50" },
            }
        });
        // The supply list is saved against the formula's serial in one command.
        Assert.False(saved.Error, saved.Message);

        // The formula is read back by its serial and keeps its name.
        Assert.Equal("Cake v1", (await _program.SendAsync(new GetFormulaQuery { Serial = formula.Data })).Data.Name);
        var supplies = (await _program.SendAsync(new GetAllFormulaSupplyQuery { Serial = formula.Data })).Data.Result;
        // Supplies come back in the order they were saved, flour then sugar, since the arrays are
        // compared position by position.
        Assert.Equal(new[] { Flour, Sugar }, supplies.Select(x => x.ProductCode).ToArray());

        // The validator: a delete naming no formula is refused.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteFormulaCommand()));
    }

    /// <summary>
    /// A formula copy carries all three of its lists. Deleting by product removes every formula of
    /// that product, the source and the copy alike.
    /// </summary>
    [Fact]
    public async Task A_formula_is_copied_with_its_supplies_wastes_and_costs_and_a_products_formulas_are_deleted_together()
    {
        await SignInWithProductsAsync();
        // The cost type used as the formula's only cost, so the copy's cost can be matched by this
        // code.
        var labour = await _program.OkAsync(new CreateCostTypeCommand { Name = "Mill", Summary = "" });
        var formula = await _program.OkAsync(new CreateFormulaCommand { Name = "Fine flour", ProductCode = Flour, UnitCode = Kg, StoreCode = Main, Version = "1", Summary = "", RegDate = new DateTime(2024, 5, 1) });
        // The source formula gets one supply of 2 kg of sugar.
        await _program.OkAsync(new SaveFormulaSupplyListCommand { Serial = formula, List = new[] { new FormulaSupplyParamDto { ProductCode = Sugar, UnitCode = Kg, Qty = 2, StoreCode = Main, Summary = "", Price = "100" } } });
        // The waste line is 0.1 kg of sugar per unit, which the forecast check below multiplies.
        await _program.OkAsync(new SaveFormulaWasteListCommand { Serial = formula, List = new[] { new FormulaWasteParamDto { ProductCode = Sugar, UnitCode = Kg, Qty = 0.1m, StoreCode = Main, Summary = "", Price = "5" } } });
        // One cost of 7 for this cost type.
        await _program.OkAsync(new SaveFormulaCostListCommand { Serial = formula, List = new[] { new FormulaCostParamDto { CostTypeCode = labour, Amount = 7, Summary = "" } } });

        // The copy is given a serial of its own, so it differs from the source's.
        var copy = await _program.OkAsync(new CopyFormulaCommand { Serial = formula });
        Assert.NotEqual(formula, copy);
        // The copy's name is the source's followed by a space and more text, which StartsWith
        // allows for.
        Assert.StartsWith("Fine flour ", (await _program.OkAsync(new GetFormulaQuery { Serial = copy })).Name);
        var supply = Assert.Single((await _program.OkAsync(new GetAllFormulaSupplyQuery { Serial = copy })).Result);
        // Supply copied unchanged: sugar, 2 kg.
        Assert.Equal((Sugar, 2m), (supply.ProductCode, supply.Qty));
        // The single waste line keeps its 0.1 kg per unit.
        Assert.Equal(0.1m, Assert.Single((await _program.OkAsync(new GetAllFormulaWasteQuery { Serial = copy })).Result).Qty);
        // The copied cost still points at the same cost type. For a forecast of 3 units, the waste
        // below comes to 0.1 × 3 = 0.3 kg.
        Assert.Equal(labour, Assert.Single((await _program.OkAsync(new GetAllFormulaCostQuery { Serial = copy })).Result).CostTypeCode);
        // A forecast of the copy's waste takes it for each unit made.
        Assert.Equal(0.3m, Assert.Single((await _program.OkAsync(new CalculateForecastWasteQuery { FormulaSerial = copy, Qty = 3 })).Result).Qty);

        // Removes every formula whose product is flour, the copy as well as the source.
        await _program.OkAsync(new DeleteAllFormulaByProductCommand { ProductCode = Flour });
        // The check runs over the full list, so it passes only when no flour formula is left at
        // all, not just this test's two.
        Assert.DoesNotContain((await _program.OkAsync(new GetAllFormulaQuery { PageNo = -1 })).Result, x => x.ProductCode == Flour);
    }

    /// <summary>
    /// Forecast supply prices come from the purchase history: the average over all purchases, or
    /// the last purchase, with cancelled documents left out.
    /// </summary>
    [Fact]
    public async Task Forecast_supplies_are_priced_by_the_average_and_the_last_purchase()
    {
        await SignInWithProductsAsync();
        // Purchases (model 2, stock in) of flour: 10 for 1000, then 10 for 3000; of sugar: 5 for 500,
        // then 5 for 1000 on a document that is cancelled. The documents are the base factor's, cancelled as the WareHouse module cancels.
        var purchase = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Purchase", ParentCode = 2, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true })).Data;
        // The supplier named on all three purchase documents.
        var mill = await CustomerAsync("Mill", "09120000031");
        // One document with two lines prices both flour and sugar: 10 kg of flour for 1000 and 5
        // kg of sugar for 500.
        await DocumentAsync(purchase, new DateTime(2024, 4, 1), mill, (Flour, "P102", 10, 1000), (Sugar, "P103", 5, 500));
        // The second flour purchase, 10 kg for 3000, is later than the first, so it is flour's
        // last purchase.
        await DocumentAsync(purchase, new DateTime(2024, 5, 1), mill, (Flour, "P102", 10, 3000));
        // This later sugar purchase would be sugar's last one if it stood. The document's serial
        // is kept so it can be cancelled.
        var cancelled = await DocumentAsync(purchase, new DateTime(2024, 6, 1), mill, (Sugar, "P103", 5, 1000));
        // Cancelled through the WareHouse command for fiscal year 1403, it drops out of the
        // prices. Sugar's last purchase is then 5 kg for 500.
        await _program.OkAsync(new CancelWareHouseDocumentCommand { Serials = new[] { cancelled }, FiscalYear = 1403 });
        // The formula makes cake; only its supplies matter for this forecast.
        var formula = await _program.SendAsync(new CreateFormulaCommand { Name = "Bread", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, Version = "1", Summary = "", RegDate = new DateTime(2024, 5, 1) });
        // Flour appears twice, once priced by the average and once by the last purchase, so both
        // rules are checked on one product.
        await _program.SendAsync(new SaveFormulaSupplyListCommand
        {
            Serial = formula.Data,
            List = new[]
            {
                new FormulaSupplyParamDto { ProductCode = Flour, UnitCode = Kg, Qty = 2, StoreCode = Main, Summary = "", Price = "@Average_Buy" },
                new FormulaSupplyParamDto { ProductCode = Flour, UnitCode = Kg, Qty = 1, StoreCode = Main, Summary = "", Price = "@Last_Buy" },
                new FormulaSupplyParamDto { ProductCode = Sugar, UnitCode = Kg, Qty = 1, StoreCode = Main, Summary = "", Price = "@Last_Buy" },
            }
        });

        // For 3 units each supply's quantity is its quantity per unit times 3: flour 2 becomes 6,
        // flour 1 becomes 3 and sugar 1 becomes 3.
        var supplies = (await _program.SendAsync(new CalculateForecastSupplyQuery { FormulaSerial = formula.Data, Qty = 3 })).Data.Result.ToArray();
        // Flour's average purchase price is (1000 + 3000) / (10 + 10) = 200 per kg, and its last
        // purchase price is 3000 / 10 = 300. Sugar's last price, with the cancelled document left
        // out, is 500 / 5 = 100.
        Assert.Equal(new decimal[] { 200, 300, 100 }, supplies.Select(x => x.Price).ToArray());
        // Quantities in supply order, as traced above.
        Assert.Equal(new decimal[] { 6, 3, 3 }, supplies.Select(x => x.Qty).ToArray());
        // Each sum is the price times the quantity: 200 × 6 = 1200, 300 × 3 = 900, 100 × 3 = 300.
        Assert.Equal(new decimal[] { 1200, 900, 300 }, supplies.Select(x => x.SumPrice).ToArray());
    }

    /// <summary>
    /// A supply priced at the default sale price takes the price of the variant it names when that
    /// variant has a price list row of its own.
    /// </summary>
    [Fact]
    public async Task Forecast_supplies_at_the_default_sale_price_take_their_variants_price()
    {
        await SignInWithProductsAsync();
        // Sugar's variant 9001 sells for 1500, the product itself for 1000.
        await _program.SendAsync(new UpdatePriceListCommand { PriceList = [new PriceListCommandDto { ProductCode = Sugar, PropertyCode = 9001, UnitCode = Kg, Price0 = 1500 }] });
        // The formula makes cake; its only supply is sugar's variant.
        var formula = await _program.SendAsync(new CreateFormulaCommand { Name = "Syrup", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, Version = "1", Summary = "", RegDate = new DateTime(2024, 5, 1) });
        // The supply names property code 9001, which is how it reaches the variant's row and not
        // the product's 1000.
        await _program.SendAsync(new SaveFormulaSupplyListCommand { Serial = formula.Data, List = new[] { new FormulaSupplyParamDto { ProductCode = Sugar, ProductPropertyCode = 9001, UnitCode = Kg, Qty = 1, StoreCode = Main, Summary = "", Price = "@Default_Sale" } } });

        // A forecast of 2 units.
        var supply = Assert.Single((await _program.SendAsync(new CalculateForecastSupplyQuery { FormulaSerial = formula.Data, Qty = 2 })).Data.Result);
        // The price stays a price per unit: 1500, not 1500 × 2.
        Assert.Equal(1500m, supply.Price);
    }

    /// <summary>
    /// A forecast is refused while no supply document type is set. Once the production settings
    /// name both document types, a forecast is made with one document for its supplies and one for
    /// its product.
    /// </summary>
    [Fact]
    public async Task A_forecast_is_refused_while_no_supply_document_type_is_set_then_makes_its_documents()
    {
        await SignInWithProductsAsync();
        // The request the forecast is made for; its Data is the request code.
        var request = await _program.SendAsync(new CreateRequestCommand { ProductCode = Cake, UnitCode = Kg, Qty = 10, Summary = "", TrackingCode = "" });
        // The first formula, which is deleted further down while no forecast holds it.
        var formula = await _program.SendAsync(new CreateFormulaCommand { Name = "Pie", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, Version = "1", Summary = "", RegDate = new DateTime(2024, 5, 1) });
        // One supply priced at 0.
        await _program.SendAsync(new SaveFormulaSupplyListCommand { Serial = formula.Data, List = new[] { new FormulaSupplyParamDto { ProductCode = Flour, UnitCode = Kg, Qty = 1, StoreCode = Main, Summary = "", Price = "0" } } });
        // A cost type for the formula's one cost of 5.
        var costType = await _program.SendAsync(new CreateCostTypeCommand { Name = "Gas", Summary = "" });
        await _program.SendAsync(new SaveFormulaCostListCommand { Serial = formula.Data, List = new[] { new FormulaCostParamDto { CostTypeCode = costType.Data, Amount = 5, Summary = "" } } });
        // The command object is built once and sent several times; later steps change only its Qty
        // and FormulaSerial.
        var forecast = new CreateForecastCommand { RequestCode = request.Data, FormulaSerial = formula.Data, StoreCode = Main, Qty = 2, RegDate = new DateTime(2024, 5, 1), TrackingCode = "", Summary = "" };

        // Refused as an ApplicationException, not a ValidationException, because no forecast
        // supply document type has been set yet.
        var refused = await Assert.ThrowsAsync<ApplicationException>(() => _program.SendAsync(forecast));
        // The handler's message text is checked, not only the exception's type.
        Assert.Contains("نوع سند معادل مصرف مواد مشخص نشده", refused.Message);
        // The refused create stored nothing: the maximum forecast code query answers 1 here and 2
        // once a forecast is made below.
        Assert.Equal(1, (await _program.SendAsync(new GetMaxForecastCodeQuery())).Data);
        // No forecast holds the formula, so it may be deleted.
        await _program.SendAsync(new DeleteFormulaCommand { Serial = formula.Data });
        // A deleted formula reads back as a null Data, not as an error.
        Assert.Null((await _program.SendAsync(new GetFormulaQuery { Serial = formula.Data })).Data);

        // The validator: no quantity is refused.
        forecast.Qty = 0;
        // The validator's refusal comes as ValidationException, unlike the handler's
        // ApplicationException above.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(forecast));

        // With the production settings' document types (made as the WareHouse module makes them, both under the production
        // model), the forecast makes its supplies' document (out of the formula's store, its lines kept negative) and its
        // production document, their rows naming the product by its code alone, which the base factor completes.
        // Stock may go negative here.
        var supplyType = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Used in production", ParentCode = 11, StateInOut = StateInOut.Out, IsInventoryEffectable = true, IsActive = true })).Data;
        // Both types sit under parent 11, one taking stock out and one bringing it in. The key
        // values below tie them to forecasts.
        var productionType = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Produced", ParentCode = 11, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true })).Data;
        // Stores which document type a forecast writes its supplies on and which it writes its
        // product on. Without this the create at the top is refused.
        await _program.SendAsync(new SetProductionKeyValueCommand { ForecastSupplyDocumentTypeCode = supplyType, ForecastProductionDocumentTypeCode = productionType });
        // Negative stock is allowed only around the send and set back to False right after, so the
        // other tests of the shared program still find it refused.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "True" });
        // A second formula, since the first was deleted.
        formula = await _program.SendAsync(new CreateFormulaCommand { Name = "Pie 2", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, Version = "2", Summary = "", RegDate = new DateTime(2024, 5, 1) });
        // 1.5 kg of flour per cake at the default sale price, which is 1000 from the product's
        // creation.
        await _program.SendAsync(new SaveFormulaSupplyListCommand { Serial = formula.Data, List = new[] { new FormulaSupplyParamDto { ProductCode = Flour, UnitCode = Kg, Qty = 1.5m, StoreCode = Main, Summary = "", Price = "@Default_Sale" } } });
        // The same command object, now pointing at the new formula with a quantity of 2.
        forecast.FormulaSerial = formula.Data;
        forecast.Qty = 2;
        // The same command that was refused before now goes through, since both document types are
        // set.
        var made = await _program.SendAsync(forecast);
        // Negative stock is refused again once the forecast is made.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "False" });
        // The forecast's answer is 1 here.
        Assert.Equal(1, made.Data);
        // One forecast made moves the maximum code query from 1 to 2.
        Assert.Equal(2, (await _program.SendAsync(new GetMaxForecastCodeQuery())).Data);
        // Joins each document to its rows on code and fiscal year. State holds the document type,
        // so the rows are kept to the two forecast types.
        var lines = (await _program.QueryAsync<(long Type, long Product, decimal Qty)>(
            "SELECT F.State, R.Code_kala, R.Qty FROM Factor F INNER JOIN RizFactor R ON R.Factor_No = F.Code AND R.SalMali = F.SalMali WHERE F.State IN (@supplyType, @productionType) ORDER BY F.State",
            new { supplyType, productionType })).ToList();
        // The flour supply is 1.5 × 2 = 3 kg, held as -3 on the outgoing document; the production
        // document holds 2 kg of cake. The expected list is sorted by type to match ORDER BY
        // F.State.
        Assert.Equal(new[] { (supplyType, Flour, -3m), (productionType, Cake, 2m) }.OrderBy(x => x.Item1), lines.Select(x => (x.Type, x.Product, x.Qty)));
        // The expected 3000 is 3 kg × 1000, and the expected 1500 equals that 3000 over the 2 kg
        // of cake the forecast makes.
        var listed = Assert.Single((await _program.SendAsync(new GetAllForecastQuery { PageNo = -1 })).Data.Result);
        // The list prices the forecast by its supplies' document: 3 kg of flour at its default sale price of 1000.
        Assert.Equal((3000m, 1500m), (listed.SupplySumPrice, listed.ProductionPrice));
    }

    /// <summary>
    /// An order by store collects one day's lines of a product taken out into one card and writes
    /// that card's supply, production and waste documents.
    /// </summary>
    [Fact]
    public async Task An_order_by_store_makes_a_card_and_its_documents_for_the_products_taken_out()
    {
        await SignInWithProductsAsync();
        // Cakes taken out of the store by two warehouse documents on one day (the WareHouse module's command, the product by its id).
        var outType = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Handed out", ParentCode = 11, StateInOut = StateInOut.Out, IsInventoryEffectable = true, IsActive = true })).Data;
        // The supply type the order writes, taking materials out.
        var supplyType = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Order use", ParentCode = 11, StateInOut = StateInOut.Out, IsInventoryEffectable = true, IsActive = true })).Data;
        // The production type the order writes, bringing the product in.
        var productionType = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Order made", ParentCode = 11, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true })).Data;
        // The waste type the order writes, bringing the waste in.
        var wasteType = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Order waste", ParentCode = 11, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true })).Data;
        // Only the order's three types are set; the forecast types set by other tests are left as
        // they are.
        await _program.SendAsync(new SetProductionKeyValueCommand { OrderSupplyDocumentTypeCode = supplyType, OrderProductionDocumentTypeCode = productionType, OrderWasteDocumentTypeCode = wasteType });
        // Negative stock is allowed until the order is made and set back to False right after it.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "True" });
        // Makes one warehouse document taking the given kg of cake out at the given time on one
        // shared day. It returns the code of the document's single row, which the order names as
        // the line taken out.
        async Task<long> HandOutAsync(string time, decimal qty)
        {
            // The item names the product by its id P101, not by its code.
            var handedOut = (await _program.SendAsync(new CreateWareHouseDocumentCommand
            {
                DocumentTypeCode = (int)outType, Date = new DateTime(2024, 5, 10), Time = time, StoreCode = Main, CurrencyTypeCode = 1, CurrencyRate = 1, Summary = "", IsQtyRegistration = true,
                Items = new[] { new WareHouseDocumentItemParamDto { Index = 1, ProductId = "P101", UnitCode = Kg, Qty = qty, QtyInMainUnit = qty } }
            })).Data;
            // The document's one row is found by the document's number and fiscal year 1403;
            // Single fails if there were more.
            return (await _program.QueryAsync<long>("SELECT Code FROM RizFactor WHERE Factor_No = @handedOut AND SalMali = 1403", new { handedOut })).Single();
        }
        // 4 kg in the morning at 08:30:15.
        var morning = await HandOutAsync("08:30:15", 4);
        // 2 kg at noon on the same day, so both lines fall into one card of 4 + 2 = 6 kg.
        var noon = await HandOutAsync("12:00:00", 2);
        // The formula applied to both lines.
        var formula = await _program.SendAsync(new CreateFormulaCommand { Name = "Tart", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, Version = "3", Summary = "", RegDate = new DateTime(2024, 5, 1) });
        // 0.5 kg of sugar as supply for each kg of cake.
        await _program.SendAsync(new SaveFormulaSupplyListCommand { Serial = formula.Data, List = new[] { new FormulaSupplyParamDto { ProductCode = Sugar, UnitCode = Kg, Qty = 0.5m, StoreCode = Main, Summary = "", Price = "0" } } });
        // 0.1 kg of flour as waste for each kg of cake.
        await _program.SendAsync(new SaveFormulaWasteListCommand { Serial = formula.Data, List = new[] { new FormulaWasteParamDto { ProductCode = Flour, UnitCode = Kg, Qty = 0.1m, StoreCode = Main, Summary = "", Price = "0" } } });

        // Each row taken out is paired with the same formula.
        var made = await _program.SendAsync(new CreateOrderByStoreCommand { Items = new[] { morning, noon }.Select(x => new OrderByStoreParamDto { DocumentItemCode = x, FormulaSerial = formula.Data }).ToArray() });
        // Negative stock is refused again once the order exists.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "False" });
        // The answer's message is shown only if the order reported an error.
        Assert.False(made.Error, made.Message);
        // The day's lines of one product make one card, its documents stamped before the first line's time.
        var lines = (await _program.QueryAsync<(long Type, long Product, decimal Qty, string Time)>(
            "SELECT F.State, R.Code_kala, R.Qty, F.InsertTime FROM Factor F INNER JOIN RizFactor R ON R.Factor_No = F.Code AND R.SalMali = F.SalMali WHERE F.State IN (@supplyType, @productionType, @wasteType) ORDER BY F.State",
            new { supplyType, productionType, wasteType })).ToList();
        // For 6 kg: sugar 0.5 × 6 = 3, stored as -3, and flour waste 0.1 × 6 = 0.6, stored as
        // positive. The expected times are the morning line's 08:30:15 less 4 seconds for supply
        // and waste and less 2 seconds for production.
        Assert.Equal(new[] { (supplyType, Sugar, -3m, "08:30:11"), (productionType, Cake, 6m, "08:30:13"), (wasteType, Flour, 0.6m, "08:30:11") }, lines.Select(x => (x.Type, x.Product, x.Qty, x.Time)));
        // The lines taken out are now tied to the production line, and the card is the year's.
        Assert.Single((await _program.QueryAsync<long?>("SELECT DISTINCT CodeRizIn FROM RizFactor WHERE Code IN (@morning, @noon) AND CodeRizIn IS NOT NULL", new { morning, noon })));
        // Contains rather than Single, as orders from other tests share the list.
        Assert.Contains((await _program.SendAsync(new GetAllOrderQuery { PageNo = -1 })).Data.Result, x => x.Qty == 6 && x.ProductCode == Cake);
    }

    /// <summary>
    /// Two orders by base are made on one forecast, with and without documents and costs. An
    /// accounting document can then be issued only for the certain and completed one, once, and it
    /// blocks deleting the forecast.
    /// </summary>
    [Fact]
    public async Task Orders_by_base_scale_their_forecasts_documents_and_costs_and_issue_an_accounting_document_once_certain_and_completed()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // Chart coding is set up for the accounting document made near the end of this test.
        await SignedIn.SignInWithChartCodingAsync(_program);
        // The accounts (Accounting's commands): inventory 1105, production costs 1106, materials used 1107.
        await _program.OkAsync(new CreateGroupAccountCommand { Code = 1, Name = "Assets" });
        // Ledger 11 under group 1. The three subsidiaries below hang on it.
        await _program.OkAsync(new CreateLedgerAccountCommand { Code = 11, GroupAccountCode = 1, Name = "Current assets" });
        foreach (var (code, name) in new[] { (1105L, "Inventory"), (1106L, "Production costs"), (1107L, "Materials used") })
            await _program.OkAsync(new CreateSubsidiaryAccountCommand { Code = code, LedgerAccountCode = 11, Name = name, DetailAccountGroupCodes = [] });
        // The supply type carries actual-cost account 1107 for the materials used.
        var supplyType = await _program.OkAsync(new CreateDocumentTypeCommand { Name = "Base use", ParentCode = 11, StateInOut = StateInOut.Out, IsInventoryEffectable = true, IsActive = true, ActualCostSubsidiaryAccountCode = 1107 });
        // The production type carries inventory account 1105, which the accounting document debits
        // below.
        var productionType = await _program.OkAsync(new CreateDocumentTypeCommand { Name = "Base made", ParentCode = 11, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true, InventorySubsidiaryAccountCode = 1105 });
        // Forecasts and orders by base share the same two document types here.
        await _program.OkAsync(new SetProductionKeyValueCommand { ForecastSupplyDocumentTypeCode = supplyType, ForecastProductionDocumentTypeCode = productionType, OrderSupplyDocumentTypeCode = supplyType, OrderProductionDocumentTypeCode = productionType });
        // The customer that the request, and through it the order, will name.
        var bakery = await CustomerAsync("Bakery", "09120000021");
        // The request names this customer, which the order later reads back as its
        // CorrespondentCode.
        var request = await _program.OkAsync(new CreateRequestCommand { ProductCode = Cake, UnitCode = Kg, Qty = 10, CorrespondentCode = bakery, Summary = "", TrackingCode = "" });
        // The formula makes cake.
        var formula = await _program.OkAsync(new CreateFormulaCommand { Name = "Loaf", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, Version = "4", Summary = "", RegDate = new DateTime(2024, 5, 1) });
        // 1.5 kg of flour per unit, at price 0.
        await _program.OkAsync(new SaveFormulaSupplyListCommand { Serial = formula, List = new[] { new FormulaSupplyParamDto { ProductCode = Flour, UnitCode = Kg, Qty = 1.5m, StoreCode = Main, Summary = "", Price = "0" } } });
        // This cost type posts to 1106, the production costs account the accounting document
        // credits.
        var bake = await _program.OkAsync(new CreateCostTypeCommand { Name = "Bake", Summary = "", SubsidiaryAccountCode = 1106 });
        // 40 per unit of the formula's product.
        await _program.OkAsync(new SaveFormulaCostListCommand { Serial = formula, List = new[] { new FormulaCostParamDto { CostTypeCode = bake, Amount = 40, Summary = "" } } });
        // Negative stock is allowed while the forecast and the two orders are made.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "True" });
        // A forecast of 2 units from the request of 10.
        var forecast = await _program.OkAsync(new CreateForecastCommand { RequestCode = request, FormulaSerial = formula, StoreCode = Main, Qty = 2, RegDate = new DateTime(2024, 5, 1), TrackingCode = "", Summary = "" });
        // The forecast's cost is the formula's for each unit; a formula a forecast holds is not deleted.
        Assert.Equal(80m, Assert.Single((await _program.OkAsync(new GetAllForecastCostQuery { ForecastCode = forecast, PageNo = -1 })).Result).Amount);
        // A formula held by a forecast is refused at validation, unlike the earlier delete of a
        // formula no forecast held.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteFormulaCommand { Serial = formula }));

        // Two orders on the forecast: one of half its quantity with its documents and costs, one of all of it with none.
        var regDate = new DateTime(2024, 5, 2);
        // A 1-unit order with all three document flags set.
        var half = await _program.OkAsync(new CreateOrderByBaseCommand { ForecastCode = forecast, Qty = 1, Name = "Half", Summary = "", TrackingCode = "", RegDate = regDate,
            CreateProductionDocument = true, CreateSuppliesDocument = true, CreateCostDocument = true });
        // A 2-unit order that leaves the flags at their defaults; the checks below find it with no
        // documents and no costs.
        var whole = await _program.OkAsync(new CreateOrderByBaseCommand { ForecastCode = forecast, Qty = 2, Name = "Whole", Summary = "", TrackingCode = "", RegDate = regDate });
        // Negative stock is refused again once both orders exist.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "False" });
        // Reads the 1-unit order back by its serial.
        var read = await _program.OkAsync(new GetOrderQuery { Serial = half });
        // Read back, the order carries the forecast's code and the request's customer, though only
        // ForecastCode was passed.
        Assert.Equal(("Half", 1m, forecast, bakery), (read.Name, read.Qty, read.ForecastCode, read.CorrespondentCode));
        // Type 1 is the supplies document, as its delete with ProductionDocumentType.Supplies
        // below shows; 0 is the other one made.
        Assert.Equal(new byte[] { 0, 1 }, read.Documents.Select(x => x.Type).Order().ToArray());
        // The whole order holds no documents.
        Assert.Empty((await _program.OkAsync(new GetOrderQuery { Serial = whole })).Documents);
        // Tl_RizSanadTolid ties the order's code to each of its documents by code and fiscal year.
        // The rows are read from there through the documents.
        var lines = (await _program.QueryAsync<(long Type, long Product, decimal Qty)>(
            "SELECT F.State, R.Code_kala, R.Qty FROM Tl_RizSanadTolid L INNER JOIN Factor F ON F.Code = L.CodeAn_sanad AND F.SalMali = L.SalmaliSanad INNER JOIN RizFactor R ON R.Factor_No = F.Code AND R.SalMali = F.SalMali WHERE L.CodeTolid = @half ORDER BY F.State",
            new { half })).ToList();
        // For 1 unit: 1.5 kg of flour goes out, stored as -1.5, and 1 kg of cake comes in, sorted
        // by type to match the query.
        Assert.Equal(new[] { (supplyType, Flour, -1.5m), (productionType, Cake, 1m) }.OrderBy(x => x.Item1), lines.Select(x => (x.Type, x.Product, x.Qty)));
        // The half order's single cost.
        var cost = Assert.Single((await _program.OkAsync(new GetAllOrderCostQuery { OrderSerial = half })).Result);
        // The formula's 40 per unit times the order's 1 unit.
        Assert.Equal(40m, cost.Amount);
        // The whole order holds no costs.
        Assert.Empty((await _program.OkAsync(new GetAllOrderCostQuery { OrderSerial = whole })).Result);
        // The order's details grouped by type.
        var details = (await _program.OkAsync(new GetAllOrderDetailGroupByTypeQuery { Serial = half, PageNo = -1 })).Result;
        // Groups 0, 1 and 3, which the next check pairs with the product made, the flour supplied
        // and the bake cost type.
        Assert.Equal(new byte[] { 0, 1, 3 }, details.Select(x => x.DetailTypeCode).Order().ToArray());
        // The order's detail lines one by one.
        var detailLines = (await _program.OkAsync(new GetAllOrderDetailQuery { Serial = half, PageNo = -1 })).Result;
        // Cake 1 as product, flour 1.5 as supply, and the bake cost type with quantity 1, compared
        // after sorting.
        Assert.Equal(new[] { (0, Cake, 1m), (1, Flour, 1.5m), (3, bake, 1m) }, detailLines.Select(x => ((int)x.DetailTypeCode, x.DetailCode, x.QtyDetail)).Order().ToArray());
        // The update needs the order's current Number, read first, along with the other fields.
        await _program.OkAsync(new UpdateOrderCommand { Serial = whole, Number = (await _program.OkAsync(new GetOrderQuery { Serial = whole })).Number, Name = "Whole 2", Qty = 2, Summary = "", TrackingCode = "", RegDate = regDate });
        // The new name reads back.
        Assert.Equal("Whole 2", (await _program.OkAsync(new GetOrderQuery { Serial = whole })).Name);

        // The validator: no quantity is refused.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateOrderByBaseCommand { ForecastCode = forecast, Name = "None", Summary = "", TrackingCode = "", RegDate = regDate }));

        // An order that is not yet certain and completed has no accounting document.
        var open = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateOrderAccDocumentCommand { Serials = new[] { half } }));
        // Checks for one fragment of the message, since the order is not yet certain.
        Assert.Contains("غیر قطعی", open.Message);
        // Checks for the second fragment, since the order is not yet completed.
        Assert.Contains("ناتمام", open.Message);
        // Certainty is set by its own command.
        await _program.OkAsync(new ChangeOrderStateCommand { Serial = half, IsCertained = true });
        // Completion is set by another command. The accounting document needs both.
        await _program.OkAsync(new ChangeOrderCompletedStateCommand { Serial = half, IsCompleted = true });
        // Its prime cost: the product made takes the order's costs (the materials here cost nothing).
        await _program.SendAsync(new RialOrderCommand { Serial = half });
        // The materials cost 0 here, so the product's prime cost is the order's cost of 40. The
        // answer is the new accounting document's number.
        var number = await _program.OkAsync(new CreateOrderAccDocumentCommand { Serials = new[] { half } });
        // The document is read back by its number in fiscal year 1403.
        var document = await _program.OkAsync(new GetDocumentQuery { Number = number, FiscalYear = 1403 });
        // Inventory 1105 is debited 40 and production costs 1106 are credited 40. Order sorts the
        // tuples, so 1105 comes first.
        Assert.Equal(new[] { (1105L, 40m, 0m), (1106L, 0m, 40m) }, document.Items!.Select(x => (x.SubsidiaryAccountCode!.Value, x.Debit, x.Credit)).Order().ToArray());
        // The order keeps the document's number, and is not given a second one.
        Assert.Equal(number, (await _program.QueryAsync<long>("SELECT Code_Hs_Sanad FROM Tl_SefareshTolid WHERE Code = @half", new { half })).Single());
        // A second accounting document for the same order is refused.
        Assert.Contains("دارای سند حسابداری", (await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateOrderAccDocumentCommand { Serials = new[] { half } }))).Message);
        // A forecast an order was made from is not deleted.
        Assert.Contains("در کارت تولید استفاده شده", (await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteForecastCommand { Codes = new[] { forecast } }))).Message);

        // Taking the document back frees the order of it; an order with none has nothing to take back.
        await _program.OkAsync(new DeleteOrderAccDocumentCommand { Serials = new[] { half } });
        // Deleting the document sets the order's Code_Hs_Sanad back to null.
        Assert.Null((await _program.QueryAsync<long?>("SELECT Code_Hs_Sanad FROM Tl_SefareshTolid WHERE Code = @half", new { half })).Single());
        // The delete leaves no rows with that document number in TblDetail for the year.
        Assert.Empty(await _program.QueryAsync<long>("SELECT Sanad_No FROM TblDetail WHERE Sanad_No = @number AND SalMali = 1403", new { number }));
        // With no document left on the order, a second delete is refused.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteOrderAccDocumentCommand { Serials = new[] { half } }));

        // The supplies document is taken off the order and deleted; named as another kind of document it is refused.
        var supplies = read.Documents.Single(x => x.Type == 1).DocumentSerial;
        // Naming the supplies document as Wastes fails validation.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteOrderDocumentCommand { OrderSerial = half, DocumentSerial = supplies, Type = ProductionDocumentType.Wastes }));
        // Named as Supplies, the same document is taken off the order.
        await _program.OkAsync(new DeleteOrderDocumentCommand { OrderSerial = half, DocumentSerial = supplies, Type = ProductionDocumentType.Supplies });
        // Only type 0 is left on the order.
        Assert.Equal(new byte[] { 0 }, (await _program.OkAsync(new GetOrderQuery { Serial = half })).Documents.Select(x => x.Type).ToArray());
        // The supplies document is gone from Factor too, not just unlinked from the order.
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM Factor WHERE Code = @supplies AND SalMali = 1403", new { supplies }));
    }

    /// <summary>
    /// A certain forecast refuses the deletion of its supplies document and of itself. Set back to
    /// open, it gives up its supplies document and is then deleted along with its production
    /// document.
    /// </summary>
    [Fact]
    public async Task A_certain_forecast_keeps_its_documents_and_an_open_one_gives_them_up()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // The outgoing type for the forecast's supplies.
        var supplyType = await _program.OkAsync(new CreateDocumentTypeCommand { Name = "Plan use", ParentCode = 11, StateInOut = StateInOut.Out, IsInventoryEffectable = true, IsActive = true });
        // The incoming type for its product.
        var productionType = await _program.OkAsync(new CreateDocumentTypeCommand { Name = "Plan made", ParentCode = 11, StateInOut = StateInOut.In, IsInventoryEffectable = true, IsActive = true });
        // Only the forecast types are set here.
        await _program.OkAsync(new SetProductionKeyValueCommand { ForecastSupplyDocumentTypeCode = supplyType, ForecastProductionDocumentTypeCode = productionType });
        // The documents name the request's customer (a document with none is not found to be deleted).
        var cafe = await CustomerAsync("Cafe", "09120000022");
        // A request of 3 kg of cake naming the cafe customer, whose code then appears on the
        // forecast's documents.
        var request = await _program.OkAsync(new CreateRequestCommand { ProductCode = Cake, UnitCode = Kg, Qty = 3, CorrespondentCode = cafe, Summary = "", TrackingCode = "" });
        // The formula makes cake.
        var formula = await _program.OkAsync(new CreateFormulaCommand { Name = "Bun", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, Version = "5", Summary = "", RegDate = new DateTime(2024, 5, 1) });
        // 1 kg of sugar per unit, at price 0.
        await _program.OkAsync(new SaveFormulaSupplyListCommand { Serial = formula, List = new[] { new FormulaSupplyParamDto { ProductCode = Sugar, UnitCode = Kg, Qty = 1, StoreCode = Main, Summary = "", Price = "0" } } });
        // Negative stock is allowed only for the forecast's creation.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "True" });
        // A forecast of 3 units, writing one supply document and one production document.
        var forecast = await _program.OkAsync(new CreateForecastCommand { RequestCode = request, FormulaSerial = formula, StoreCode = Main, Qty = 3, RegDate = new DateTime(2024, 5, 1), TrackingCode = "", Summary = "" });
        // Negative stock is refused again once the forecast is made.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "False" });
        // Counts the documents of either type. ContinueWith takes the single COUNT row once the
        // query has finished.
        Task<int> DocumentsAsync() => _program.QueryAsync<int>("SELECT COUNT(*) FROM Factor WHERE State IN (@supplyType, @productionType)", new { supplyType, productionType }).ContinueWith(x => x.Result.Single());
        // Both of the forecast's documents exist.
        Assert.Equal(2, await DocumentsAsync());

        // Makes the forecast certain.
        await _program.OkAsync(new ChangeForecastStateCommand { Codes = new[] { forecast }, IsCertained = true });
        // While certain, its supplies document may not be deleted.
        Assert.Contains("قطعی شده", (await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteForecastSuppliesDocumentCommand { Code = forecast }))).Message);
        // Nor may the forecast itself; both refusals carry the same text fragment.
        Assert.Contains("قطعی شده", (await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteForecastCommand { Codes = new[] { forecast } }))).Message);

        // Back to open, its supplies document is taken off it, then the forecast goes with its production document.
        await _program.OkAsync(new ChangeForecastStateCommand { Codes = new[] { forecast }, IsCertained = false });
        // Back to open, only the supplies document is removed.
        await _program.OkAsync(new DeleteForecastSuppliesDocumentCommand { Code = forecast });
        // Only the production document remains.
        Assert.Equal(1, await DocumentsAsync());
        // A second delete of the supplies document is refused, as none is left.
        Assert.Contains("سند مصرف", (await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteForecastSuppliesDocumentCommand { Code = forecast }))).Message);
        // Another test of the class sells the store's cakes below zero, so its production document goes only with negative stock allowed.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "True" });
        // Deleting the forecast also deletes its production document.
        await _program.OkAsync(new DeleteForecastCommand { Codes = new[] { forecast } });
        // Negative stock is refused again right after the delete.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "False" });
        // Neither of the forecast's documents is left.
        Assert.Equal(0, await DocumentsAsync());
        // A deleted forecast reads back as a null Data.
        Assert.Null((await _program.SendAsync(new GetForecastQuery { Code = forecast })).Data);
        // A forecast already gone is passed over.
        await _program.OkAsync(new DeleteForecastCommand { Codes = new[] { forecast } });
    }

    /// <summary>
    /// Plain orders are made, read, given a cost and listed. An order is refused deletion until its
    /// costs are gone.
    /// </summary>
    [Fact]
    public async Task Orders_are_made_read_and_deleted_only_once_their_costs_are_gone()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // The date given to the valid orders. The refused one further down uses a date outside the
        // fiscal year.
        var regDate = new DateTime(2024, 5, 1);
        // CreateOrderCommand answers the card number, not the order's serial.
        var first = await _program.SendAsync(new CreateOrderCommand { Name = "Cakes", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, Qty = 5, RegDate = regDate });
        // A second order of 2 kg of flour.
        var second = await _program.SendAsync(new CreateOrderCommand { Name = "Flour", ProductCode = Flour, UnitCode = Kg, StoreCode = Main, Qty = 2, RegDate = regDate });
        // The message is shown only if the first create reported an error.
        Assert.False(first.Error, first.Message);
        // Two creates in a row give consecutive card numbers.
        Assert.Equal(first.Data + 1, second.Data);

        // The answer is the card number; the card is read by its serial.
        var serial = (await _program.QueryAsync<long>("SELECT Code FROM Tl_SefareshTolid WHERE CodeCard = @Number", new { Number = first.Data })).Single();
        // The order is read by that serial.
        var order = (await _program.SendAsync(new GetOrderQuery { Serial = serial })).Data;
        // A new order's remainder equals its quantity of 5. Its product reads back by id.
        Assert.Equal(("Cakes", "P101", 5m, 5m), (order.Name, order.ProductId, order.Qty, order.QtyRemained));
        // Though none was passed, the order comes back with a request code.
        Assert.NotNull(order.RequestCode);

        // A cost type for the order's cost.
        var costType = await _program.SendAsync(new CreateCostTypeCommand { Name = "Oven", Summary = "" });
        // A cost of 70 against the order; its Data is the cost's code, used for the delete below.
        var cost = await _program.SendAsync(new CreateOrderCostCommand { OrderSerial = serial, CostTypeCode = costType.Data, Amount = 70, Summary = "" });
        // The message is shown only if the cost's create reported an error.
        Assert.False(cost.Error, cost.Message);
        // The order holds just this cost.
        Assert.Equal(70, Assert.Single((await _program.SendAsync(new GetAllOrderCostQuery { OrderSerial = serial })).Data.Result).Amount);

        // The year's orders list their costs; with no warehouse document yet, no prime cost.
        var orders = (await _program.SendAsync(new GetAllOrderQuery { PageNo = -1 })).Data.Result.ToList();
        // Picks this test's order out of the year's list by its serial.
        var cakes = orders.Single(x => x.Serial == serial);
        // SumCost totals the order's costs to 70. With no warehouse document yet, the prime cost
        // is 0.
        Assert.Equal((70m, 0m), (cakes.SumCost, cakes.PrimeCost));
        // The flour order is listed too.
        Assert.Contains(orders, x => x.Name == "Flour");

        // An order with costs is not deleted; once they are gone it is.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteOrderCommand { Serial = serial }));
        // The cost is deleted by the order's serial and the cost's code.
        await _program.SendAsync(new DeleteOrderCostCommand { OrderSerial = serial, Code = cost.Data });
        // With no cost left, the delete goes through.
        await _program.SendAsync(new DeleteOrderCommand { Serial = serial });
        // A deleted order reads back as a null Data.
        Assert.Null((await _program.SendAsync(new GetOrderQuery { Serial = serial })).Data);

        // The validator: no quantity, or a date outside the fiscal year, is refused.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateOrderCommand { Name = "x", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, RegDate = regDate }));
        // The second refused create has a quantity but a date outside the fiscal year.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateOrderCommand { Name = "x", ProductCode = Cake, UnitCode = Kg, StoreCode = Main, Qty = 1, RegDate = new DateTime(2030, 1, 1) }));
    }

    /// <summary>
    /// Languages, translation tokens and dictionary entries are made and read back.
    /// </summary>
    [Fact]
    public async Task Languages_tokens_and_translations_are_made_and_read_back()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // First language, made before the second.
        await _program.SendAsync(new CreateLanguageCommand { Name = "en", FullName = "English" });
        // Second language.
        await _program.SendAsync(new CreateLanguageCommand { Name = "ar", FullName = "Arabic" });
        // Names come back sorted, ar before en, not in the order they were made.
        Assert.Equal(new[] { "ar", "en" }, (await _program.SendAsync(new GetLanguageListQuery())).Data.Select(x => x.Name).ToArray());

        // A token already in the dictionary is not added twice.
        await _program.SendAsync(new CreateTokenCommand { Tokens = new List<string> { "ذخیره", "حذف" } });
        // One of the two tokens is already stored, so only the token holding a single quote is
        // added, bringing the count to three.
        await _program.SendAsync(new CreateTokenCommand { Tokens = new List<string> { "ذخیره", "O'Neil" } });
        // The list for a language maps each token's name to its code, which keys the translations
        // below.
        var tokens = (await _program.SendAsync(new GetTokenListQuery { LanguageName = "en" })).Data.ToDictionary(x => x.Name, x => x.TokenCode);
        Assert.Equal(3, tokens.Count);

        // Saving a language's translations replaces them; an empty translation is not kept.
        await _program.SendAsync(new CreateDictionaryCommand { Language = "en", DictionaryItems = new List<DictionaryDto> { new() { TokenCode = tokens["حذف"], Value = "Remove" } } });
        // The second save replaces the first. The token holding a quote is sent with an empty
        // value.
        await _program.SendAsync(new CreateDictionaryCommand
        {
            Language = "en",
            DictionaryItems = new List<DictionaryDto> { new() { TokenCode = tokens["ذخیره"], Value = "Save" }, new() { TokenCode = tokens["حذف"], Value = "Delete" }, new() { TokenCode = tokens["O'Neil"], Value = "" } }
        });
        // The dictionary for en, keyed by token name.
        var english = (await _program.SendAsync(new GetDictionaryListQuery { LanguageName = "en" })).Data.ToDictionary(x => x.Name, x => x.Value);
        // The replaced value reads Delete, and the empty value reads back as null like an
        // untranslated token.
        Assert.Equal(("Save", "Delete", (string?)null), (english["ذخیره"], english["حذف"], english["O'Neil"]));
        // Nothing was saved for ar, so every value there is null.
        Assert.All((await _program.SendAsync(new GetDictionaryListQuery { LanguageName = "ar" })).Data, x => Assert.Null(x.Value));
    }

    /// <summary>
    /// Notices written into the licence server's notice center are listed for the active module,
    /// filtered by an expiry cut-off when one is given.
    /// </summary>
    [Fact]
    public async Task Notices_of_the_module_are_listed_until_they_expire()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // The notices come from the licence server's notice center.
        await _program.ExecuteAsync(@"INSERT INTO ValtelixPlusExtDbApp..Snc_NoticeCenter (Code, CodeNotice, LockSerial, ExpireDate) VALUES
 (1, 1, NULL, '1403/12/29'), (2, 1, NULL, '1403/01/10'), (3, 1, NULL, ''), (4, 25, NULL, NULL)");
        // A user working in the Valtelix module reads its notices (notice code 1 outside the cloud).
        _program.LoginInfo!.ActiveModule = ValtelixModule.Valtelix;
        // With the cut-off given, row 1 expires after it and stays, row 3 has an empty expiry and
        // stays, row 2 expired before it, and row 4 carries notice code 25.
        var notices = await _program.SendAsync(new GetNotifyCenterQuery { ExpireDate = "1403/05/01" });
        // Codes sorted before the comparison.
        Assert.Equal(new long[] { 1, 3 }, notices.Data.Select(x => x.Code).OrderBy(x => x).ToArray());
        // With no cut-off, nothing is dropped for its date: rows 1, 2 and 3 carry notice code 1,
        // three in all.
        Assert.Equal(3, (await _program.SendAsync(new GetNotifyCenterQuery())).Data.Count);
    }

    /// <summary>
    /// Club groups rank customers by their sale totals, and the growth of a group compares the last
    /// ranking with the one before it.
    /// </summary>
    [Fact]
    public async Task Club_groups_rank_customers_by_their_sale_invoices()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // The setting that both groups below belong to.
        var setting = await _program.SendAsync(new CreateClubGroupSettingCommand { Model = new ClubGroupSettingDto { PurchaseCount = 1, IsActive = true } });
        // Bronze spans purchase totals from 0 to 999.
        var bronze = await _program.SendAsync(new CreateClubGroupCommand { Model = new ClubGroupDto { ClubGroupSettingId = setting.Data, GroupName = "Bronze", MinPurchase = 0, MaxPurchase = 999, MinPurchaseQuantity = 1, MaxPurchaseQuantity = 10 } });
        // Gold spans purchase totals from 1000 to 100000.
        var gold = await _program.SendAsync(new CreateClubGroupCommand { Model = new ClubGroupDto { ClubGroupSettingId = setting.Data, GroupName = "Gold", MinPurchase = 1000, MaxPurchase = 100000, MinPurchaseQuantity = 1, MaxPurchaseQuantity = 10 } });
        // Groups with their setting.
        var groups = (await _program.SendAsync(new GetAllClubGroupWithSettingQuery { PageNo = -1 })).Data.Result;
        // Both groups are listed in that order.
        Assert.Equal(new[] { "Bronze", "Gold" }, groups.Select(x => x.GroupName).ToArray());

        // Two customers' sale invoices, made through the base factor (stock may go negative here): 300 and 1200.
        var sale = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Sale", ParentCode = 1, StateInOut = StateInOut.Out, IsInventoryEffectable = true, IsActive = true })).Data;
        // Two customers, each in a correspondent group of its own.
        var (ali, sara) = (await CustomerAsync("Ali", "09120000011"), await CustomerAsync("Sara", "09120000012"));
        // Negative stock is allowed while the sales are made.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "True" });
        // The first customer's sale, totalling 300.
        await DocumentAsync(sale, new DateTime(2024, 4, 1), ali, (Cake, "P101", 1, 300));
        // The second customer's sale of 4 kg, totalling 1200.
        await DocumentAsync(sale, new DateTime(2024, 4, 2), sara, (Cake, "P101", 4, 1200));
        // Open memberships, those with no EndDate, keyed by customer code.
        async Task<Dictionary<long, int>> MembersAsync() => (await _program.QueryAsync<(long UserCode, int ClubGroupId)>(
            "SELECT UserCode, ClubGroupId FROM Club_CustomerGroupHistory WHERE EndDate IS NULL")).ToDictionary(x => x.UserCode, x => x.ClubGroupId);

        // A ranking run with no ToDate.
        await _program.SendAsync(new UpdateClubGroupStatusBaseOnFactorCommand());
        // 300 falls in Bronze's 0 to 999 range, and 1200 falls in Gold's 1000 to 100000.
        Assert.Equal(new Dictionary<long, int> { [ali] = bronze.Data, [sara] = gold.Data }, await MembersAsync());

        // Ranked on April 1st alone, Sara has bought nothing: she keeps Gold; Ali reaches Gold.
        await DocumentAsync(sale, new DateTime(2024, 4, 1), ali, (Cake, "P101", 3, 900));
        // Negative stock is refused again after the last sale.
        await _program.SendAsync(new SetKeyValueCommand { Key = "AnbarAllowNegative", Value = "False" });
        // Waits 20 ms between the two ranking runs.
        await Task.Delay(20);
        // Ranked up to the end of the first sale day, the first customer's 300 + 900 = 1200
        // reaches Gold. The second customer, with no sale that day, stays in Gold, as the check
        // shows.
        await _program.SendAsync(new UpdateClubGroupStatusBaseOnFactorCommand { ToDate = new DateTime(2024, 4, 1, 23, 59, 59) });
        // Both customers now hold Gold.
        Assert.Equal(new Dictionary<long, int> { [ali] = gold.Data, [sara] = gold.Data }, await MembersAsync());

        // Growth of the last run against the one before: Gold went from one member to two.
        var growth = (await _program.SendAsync(new GetCustomerClubGroupGrowthQuery())).Data.Single(x => x.ClubGroupId == gold.Data);
        // Gold went from 1 member to 2, so its growth is (2 − 1) / 1 × 100 = 100 percent.
        Assert.Equal((2m, 1m, 100m), (growth.GroupCount_Current, growth.GroupCount_Previous, growth.Growth_Percent_GroupCount));
    }

    /// <summary>
    /// Survey questions are made with and without options and read back. An update that would drop
    /// an option a response used is refused.
    /// </summary>
    [Fact]
    public async Task Survey_questions_are_made_with_their_options_and_read_back()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // A five-star question sent with an option, which is dropped on save.
        var stars = await _program.SendAsync(new CreateQuestionCommand { Data = new QuestionDto { QuestionTitle = "Service", QuestionText = "How was it?", Rating = RatingType.stars_5, Options = [new QuestionOptionDto { Text = "dropped", OrderNo = 1 }] } });
        // No Rating is given, only two options.
        var choice = await _program.SendAsync(new CreateQuestionCommand
        {
            Data = new QuestionDto { QuestionTitle = "Visit", QuestionText = "How often?", Options = [new QuestionOptionDto { Text = "Weekly", OrderNo = 1 }, new QuestionOptionDto { Text = "Monthly", OrderNo = 2 }] }
        });

        // A rated question keeps no options; one with options becomes a choice question.
        Assert.Empty((await _program.SendAsync(new GetQuestionByIdQuery { Id = stars.Data })).Data.Options);
        // The choice question read back.
        var read = (await _program.SendAsync(new GetQuestionByIdQuery { Id = choice.Data })).Data;
        // Its rating reads as a choice question.
        Assert.Equal(RatingType.choice_question, read.Rating);
        // Options read back sorted by OrderNo.
        Assert.Equal(new[] { "Weekly", "Monthly" }, read.Options.OrderBy(x => x.OrderNo).Select(x => x.Text).ToArray());
        // The full question list.
        var all = (await _program.SendAsync(new GetAllQuestionsDataQuery { PageNo = -1 })).Data.Result;
        // Filtered to this test's two ids, since questions made by other tests share the list.
        Assert.Equal(new[] { "Service", "Visit" }, all.Where(x => x.Id == stars.Data || x.Id == choice.Data).Select(x => x.QuestionTitle).OrderBy(x => x).ToArray());

        // The validator: a question with no title is refused.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateQuestionCommand { Data = new QuestionDto { QuestionTitle = "", QuestionText = "x", Rating = RatingType.stars_5 } }));
        // Turned into a rating, the choice question would lose an option a response used: refused, its options kept.
        await _program.OkAsync(new CreateSurveyResponseCommand { Data = new SurveyResponseDto { Code_Tarafh = 21, AnswerDateStart = new DateTime(2024, 4, 2), AnswerDateEnd = new DateTime(2024, 4, 2), Response_Detail = [new SurveyResponseDetailDto { QuestionId = choice.Data, QuestionOptionsId = read.Options.First().Id }] } });
        // The options are sent unchanged. Only the switch to a rating would drop them, and a
        // response already used the first one, so the update is refused.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new UpdateQuestionCommand { Data = new QuestionDto { Id = choice.Data, QuestionTitle = "Visit", QuestionText = "How often?", Rating = RatingType.stars_5, Options = read.Options } }));
        // Both options remain after the refusal.
        Assert.Equal(2, (await _program.SendAsync(new GetQuestionByIdQuery { Id = choice.Data })).Data.Options.Count);
    }

    /// <summary>
    /// Campaigns are made with their discounts, targets and notice task, found by predicates and
    /// read back. A campaign lacking both discount and notice settings is refused.
    /// </summary>
    [Fact]
    public async Task Campaigns_are_made_with_their_discounts_and_notice_task_and_read_back()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // One notice, two hours before the start, with template 4, shared by both campaigns.
        var notice = new CampaignNotificationParamDto { TemplateCode = 4, Offset = 2, OffsetType = UserTaskTimeType.Hour };
        // 10 percent off purchases from 1000, capped at 500, for cake and flour.
        var spring = await _program.SendAsync(new CreateCampaignCommand
        {
            Name = "Spring", StartDate = new DateTime(2024, 4, 1), StartTime = "10:30", EndDate = new DateTime(2024, 5, 1), IsActive = true, Notification = notice,
            Discounts = [new CampaignDiscountParamDto { MinPurchaseAmount = 1000, Amount = 10, IsPercent = true, MaxAmount = 500, Targets = [new CampaignTargetParamDto { Code = Cake }, new CampaignTargetParamDto { Code = Flour }] }]
        });
        // A flat 200 off with no minimum and no targets.
        var summer = await _program.SendAsync(new CreateCampaignCommand
        {
            Name = "Summer", StartDate = new DateTime(2024, 6, 1), StartTime = "08:00", EndDate = new DateTime(2024, 7, 1), IsActive = true, Notification = notice,
            Discounts = [new CampaignDiscountParamDto { MinPurchaseAmount = 0, Amount = 200 }]
        });
        // Each campaign gets an id of its own.
        Assert.NotEqual(spring.Data, summer.Data);
        // The full campaign list.
        var all = (await _program.SendAsync(new GetAllCampaignQuery { PageNo = -1 })).Data.Result;
        Assert.Equal(new[] { "Spring", "Summer" }, all.Select(x => x.Name).OrderBy(x => x).ToArray());
        // Found by a predicate on its fields.
        var may = new DateTime(2024, 5, 1);
        // The alias map pairs the name Campaign with the table Club_Campaign. Only the summer
        // campaign starts on or after the cut-off.
        var found = (await _program.SendAsync(new GetCampaignQuery { predicate = x => x.StartDate >= may, aliasMap = new() { ["Campaign"] = "Club_Campaign" } })).Data;
        // The one match is the summer campaign.
        Assert.Equal((summer.Data, "Summer"), (Assert.Single(found).Id, found.Single().Name));
        // The id list the next predicate captures.
        var picked = new[] { spring.Data };
        // A predicate calling Contains on a captured array finds campaigns by id.
        var byCode = (await _program.SendAsync(new GetCampaignQuery { predicate = x => picked.Contains(x.Id), aliasMap = new() { ["Campaign"] = "Club_Campaign" } })).Data;
        // Only the spring campaign matches.
        Assert.Equal("Spring", Assert.Single(byCode).Name);

        // Reads the spring campaign with its discounts and task code.
        var read = (await _program.SendAsync(new GetCampaignByIdentityQuery { Id = spring.Data })).Data;
        // It holds one discount.
        var discount = Assert.Single(read.Discounts!);
        // The discount keeps 10 as a percent.
        Assert.Equal((10m, true), (discount.Amount, discount.IsPercent));
        // The targets, sorted by code, match the two given.
        Assert.Equal(new[] { Cake, Flour }, discount.Targets!.Select(x => x.Code).OrderBy(x => x).ToArray());
        // The notice is a user task due two hours before the campaign starts.
        var task = (await _program.SendAsync(new GetUserTaskQuery { Code = read.TaskCode })).Data;
        // The task takes the campaign's name and the notice's template code.
        Assert.Equal(("Spring", 4L), (task.Name, task.SmsTemplateCode));
        // The 10:30 start less the 2 hour offset gives 08:30 in the task's local start.
        Assert.Contains("08:30", task.FromDateTimeLocal);

        // Sent with neither Discounts nor Notification, so validation fails on both counts.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCampaignCommand { Name = "Autumn", StartDate = new DateTime(2024, 9, 1), StartTime = "08:00", EndDate = new DateTime(2024, 10, 1) }));
        // All error texts are joined into one string to look for the discount fragment.
        Assert.Contains("تنظیمات مربوط به تخفیف وارد نشده", string.Join(" ", refused.Errors.Select(x => x.ErrorMessage)));
        // The notice fragment is looked for in the same joined text.
        Assert.Contains("تنظیمات مربوط به اطلاع رسانی وارد نشده", string.Join(" ", refused.Errors.Select(x => x.ErrorMessage)));
    }

    /// <summary>
    /// Finding campaigns without an alias map does not depend on which test made a spring campaign,
    /// and an unknown id reads as an empty campaign.
    /// </summary>
    [Fact]
    public async Task Campaigns_are_found_by_a_predicate_without_an_alias_and_an_unknown_id_reads_as_none()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // The predicate is given with no alias map.
        var found = (await _program.SendAsync(new GetCampaignQuery { predicate = x => x.Name == "Spring" })).Data;
        // The expected ids come from a direct query on Club_Campaign and are empty if no spring
        // campaign exists, so the check holds either way.
        Assert.Equal(await _program.QueryAsync<int>("SELECT Id FROM Club_Campaign WHERE Name = N'Spring'"), found.Select(x => x.Id));

        // The id -1 matches no campaign.
        var none = await _program.SendAsync(new GetCampaignByIdentityQuery { Id = -1 });
        // An unknown id is not an error; Data comes back with Id 0.
        Assert.Equal((false, 0), (none.Error, none.Data.Id));
    }

    /// <summary>
    /// Surveys are made with their questions, and only one whose settings carry a template gets a
    /// reminder task. Responses give each rating's share, a renamed survey keeps its task, and one
    /// response is deleted alone.
    /// </summary>
    [Fact]
    public async Task Surveys_are_made_with_their_questions_and_a_reminder_task_only_with_a_template()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // Two five-star questions.
        var first = await _program.SendAsync(new CreateQuestionCommand { Data = new QuestionDto { QuestionTitle = "Food", QuestionText = "Food?", Rating = RatingType.stars_5 } });
        var second = await _program.SendAsync(new CreateQuestionCommand { Data = new QuestionDto { QuestionTitle = "Staff", QuestionText = "Staff?", Rating = RatingType.stars_5 } });
        // Two questions, and settings carrying template 5, which makes a reminder task.
        var withTemplate = await _program.SendAsync(new CreateSurveyInfoCommand
        {
            Data = new SurveyInfoDto
            {
                SurveyName = "After dinner", StartDate = new DateTime(2024, 4, 1), EndDate = new DateTime(2024, 6, 1), Description = "",
                Questions = [new SurveyQuestionDto { QuestionId = first.Data }, new SurveyQuestionDto { QuestionId = second.Data }],
                Settings = new SurveySettingDto { TemplateCode = 5, NotificationTypeId = 1, PeriodId = 3, NotificationDelay = 1 }
            }
        });
        // No settings, so no reminder task.
        var plain = await _program.SendAsync(new CreateSurveyInfoCommand
        {
            Data = new SurveyInfoDto { SurveyName = "Walk-in", StartDate = new DateTime(2024, 4, 1), EndDate = new DateTime(2024, 6, 1), Description = "", Questions = [new SurveyQuestionDto { QuestionId = second.Data }] }
        });
        // Each survey gets an id of its own.
        Assert.NotEqual(withTemplate.Data, plain.Data);
        // Listed by a filter written on the survey's DTO.
        Assert.Equal(new[] { "Walk-in" }, (await _program.SendAsync(new GetSurveyInfoQuery { predicate = s => s.Id == plain.Data })).Data.Select(s => s.SurveyName));

        // Reads the survey with its questions and settings in one answer.
        var read = (await _program.SendAsync(new GetAllSurveyDataQuery { Id = withTemplate.Data })).Data;
        // The survey keeps its name.
        Assert.Equal("After dinner", read.Survey.SurveyName);
        // Its two question titles, sorted.
        Assert.Equal(new[] { "Food", "Staff" }, read.SelectedSurveyQuestion.Select(x => x.QuestionTitle).OrderBy(x => x).ToArray());
        // The survey with a template got a task code.
        Assert.NotNull(read.SurveySetting.UserTaskCode);
        // The reminder is the survey's own task, not a birthday greeting.
        Assert.Equal((short)UserTaskTriggerType.CustomerClubSurveyTask, (await _program.SendAsync(new GetUserTaskQuery { Code = (int)read.SurveySetting.UserTaskCode })).Data.TriggerType);
        // The plain survey got none.
        Assert.Null((await _program.SendAsync(new GetAllSurveyDataQuery { Id = plain.Data })).Data.SurveySetting.UserTaskCode);
        // Only the survey with a template appears in the task list.
        Assert.Equal(new[] { "After dinner" }, (await _program.QueryAsync<string>("SELECT Name FROM Gn_TaskList WHERE Name IN ('After dinner', 'Walk-in')")).ToArray());

        // Three customers rate the food: 5, 5 and 3 stars; the result gives each rating's share.
        foreach (var (customer, stars) in new[] { (11L, (byte)5), (12L, (byte)5), (13L, (byte)3) })
            await _program.SendAsync(new CreateSurveyResponseCommand
            {
                Data = new SurveyResponseDto
                {
                    Code_Tarafh = customer, SurveyInfoId = withTemplate.Data, AnswerDateStart = new DateTime(2024, 4, 2), AnswerDateEnd = new DateTime(2024, 4, 2),
                    Response_Detail = [new SurveyResponseDetailDto { QuestionId = first.Data, RatingValue = stars }]
                }
            });
        // Three answers, a 3 and two 5s. Each rating's share is 1/3 = 33.33 and 2/3 = 66.67
        // percent, rounded to two places and listed by option text.
        var result = (await _program.SendAsync(new GetSurveyResultByQuestionIdQuery { SurveyInfoId = withTemplate.Data, QuestionId = first.Data })).Data;
        // Option texts of the ratings given, in order.
        Assert.Equal(new[] { "3", "5" }, result.OptionText.ToArray());
        // Their shares in percent.
        Assert.Equal(new[] { 33.33m, 66.67m }, result.OptionPercent.ToArray());

        // Its reminder's template may be taken away again; the survey is still saved.
        await _program.OkAsync(new UpdateSurveyInfoCommand
        {
            Data = new SurveyInfoDto
            {
                Id = withTemplate.Data, SurveyName = "After supper", StartDate = new DateTime(2024, 4, 1), EndDate = new DateTime(2024, 6, 1), Description = "",
                Questions = [new SurveyQuestionDto { QuestionId = first.Data }], Settings = new SurveySettingDto { UserTaskCode = read.SurveySetting.UserTaskCode, NotificationTypeId = 1, PeriodId = 3 }
            }
        });
        // The update above kept the task code but sent no TemplateCode, and the rename still
        // saved. The task's name follows it, as the task list check below shows.
        Assert.Equal("After supper", (await _program.SendAsync(new GetAllSurveyDataQuery { Id = withTemplate.Data })).Data.Survey.SurveyName);

        // One response is deleted by its id; the survey and its reminder stay.
        var response = await _program.OkAsync(new CreateSurveyResponseCommand { Data = new SurveyResponseDto { Code_Tarafh = 14, SurveyInfoId = plain.Data, AnswerDateStart = new DateTime(2024, 4, 2), AnswerDateEnd = new DateTime(2024, 4, 2), Response_Detail = [] } });
        // The response is deleted by the id its create returned.
        await _program.OkAsync(new DeleteSurveyResponseCommand { Id = response });
        // The deleted response's row is gone.
        Assert.Empty(await _program.QueryAsync<int>("SELECT Id FROM Club_SurveyResponse WHERE Id = @Id", new { Id = response }));
        // Both surveys remain.
        Assert.Equal(2, (await _program.QueryAsync<int>("SELECT Id FROM Club_SurveyInfo WHERE Id IN @Ids", new { Ids = new[] { withTemplate.Data, plain.Data } })).Count());
        // The reminder task, renamed with the survey, is still there.
        Assert.Single(await _program.QueryAsync<string>("SELECT Name FROM Gn_TaskList WHERE Name = 'After supper'"));
    }

    /// <summary>
    /// Sending the wizard's last step twice with one model, as a double submit would, stores a
    /// single survey through either of the two progress commands.
    /// </summary>
    [Fact]
    public async Task A_survey_saved_twice_from_the_last_step_of_its_wizard_is_made_once()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // A five-star question for the wizard's model.
        var question = await _program.OkAsync(new CreateQuestionCommand { Data = new QuestionDto { QuestionTitle = "Coffee", QuestionText = "Coffee?", Rating = RatingType.stars_5 } });
        // The model carries the survey's dates as local date strings and one selected question.
        var model = new SurveyModifyDto { Survey = new SurveyInfoDto { SurveyName = "Breakfast", StartDateLocal = "1403/01/15", EndDateLocal = "1403/03/01", Description = "" }, SelectedSurveyQuestion = [new QuestionDto { Id = question }] };
        // Sends the same model twice at the modify command's step 3.
        for (var i = 0; i < 2; i++)
            await _program.OkAsync(new SurveyProgressModifyCommand { CurrentStep = 3, Model = model, Data = new SurveyModifyDto { Step = 3 } });
        // Only one survey row results.
        Assert.Single(await _program.QueryAsync<int>("SELECT Id FROM Club_SurveyInfo WHERE SurveyName = 'Breakfast'"));
        // The same through the wizard's step handlers, whose save is step 4.
        model = new SurveyModifyDto { Survey = new SurveyInfoDto { SurveyName = "Brunch", StartDateLocal = "1403/01/15", EndDateLocal = "1403/03/01", Description = "" }, SelectedSurveyQuestion = [new QuestionDto { Id = question }] };
        // Sends the second model twice at the step handlers' step 4, which is their save.
        for (var i = 0; i < 2; i++)
            await _program.OkAsync(new SurveyProgressCommand { CurrentStep = 4, Model = model, Data = new SurveyModifyDto { Step = 3 } });
        // Only one survey row results here too.
        Assert.Single(await _program.QueryAsync<int>("SELECT Id FROM Club_SurveyInfo WHERE SurveyName = 'Brunch'"));
    }

    /// <summary>
    /// A customer takes a survey through its link, with the start and each answer kept in a session
    /// tied to one cookie, and cannot take it again after the response is stored.
    /// </summary>
    [Fact]
    public async Task A_customer_takes_a_survey_from_its_link_step_by_step_in_the_session()
    {
        // Products, unit and store as in every test.
        await SignInWithProductsAsync();
        // The customer answering the survey.
        var customer = await CustomerAsync("Nima", "09120000077");
        // The first of its two five-star questions.
        var food = await _program.OkAsync(new CreateQuestionCommand { Data = new QuestionDto { QuestionTitle = "Taste", QuestionText = "Taste?", Rating = RatingType.stars_5 } });
        // The second question.
        var staff = await _program.OkAsync(new CreateQuestionCommand { Data = new QuestionDto { QuestionTitle = "Waiter", QuestionText = "Waiter?", Rating = RatingType.stars_5 } });
        // A survey with both questions and no settings.
        var survey = await _program.OkAsync(new CreateSurveyInfoCommand
        {
            Data = new SurveyInfoDto { SurveyName = "Lunch", StartDate = new DateTime(2024, 4, 1), EndDate = new DateTime(2024, 6, 1), Description = "", Questions = [new SurveyQuestionDto { QuestionId = food }, new SurveyQuestionDto { QuestionId = staff }] }
        });

        // A survey's link is stored and read back by the key it carries.
        // The program's login names the database section the user came in on, as GeneralApi does.
        _program.LoginInfo!.ConnectionSection = Utils.ConnectionManager.GetConnectionSection(0, _program.LoginInfo.LockSerial);
        // The sample link carries its key after data=.
        var link = await _program.OkAsync(new GetSampleSurveyLinkQuery { SurveyId = survey });
        // Reading that key back yields text holding the survey id and fiscal year 0.
        Assert.Contains($"surveyId = {survey} & fiscalYear = 0", await _program.OkAsync(new GetSurveyLinkQuery { Key = link.Split("data=")[1] }));

        // Its start and each answer are kept in the customer's session (one cookie) between the steps.
        var start = (await _program.SendAsync(new GetUserSurveyStartPageDataQuery { SurveyId = survey, CustomerCode = customer, SessionId = "s1" }, "cookie-1")).Data;
        // The start page counts the survey's two questions.
        Assert.Equal(2, start.TotalQuestion);
        // The session id s1 and cookie-1 go with every step. Each answer is sent with
        // CurrentQuestionNumber 1 and its question id, and the session collects them.
        foreach (var (question, stars) in new[] { (food, 4), (staff, 5) })
            await _program.SendAsync(new UserSurveyProgressCommand { SessionId = "s1", Data = new UserSurveyModelDto { CurrentQuestionNumber = 1, CurrentUserAnswer = new UserSurveyAnswersDto { QuestionId = question, Answer = [stars] } } }, "cookie-1");
        // A step with no answer returns the answers collected so far.
        var end = (await _program.SendAsync(new UserSurveyProgressCommand { SessionId = "s1", Data = new UserSurveyModelDto { CurrentQuestionNumber = 2 } }, "cookie-1")).Data;
        // The two answers come back in the order given.
        Assert.Equal(new[] { (food, 4), (staff, 5) }, end.UserAnswers.Select(x => (x.QuestionId, x.Answer.Single())));
        // The same session id under another cookie is not found, and the command throws
        // InvalidOperationException.
        await Assert.ThrowsAsync<InvalidOperationException>(() => _program.SendAsync(new UserSurveyProgressCommand { SessionId = "s1", Data = new UserSurveyModelDto() }, "cookie-2"));

        // At its end the answers are stored as the customer's response.
        await _program.OkAsync(new CreateSurveyResponseCommand
        {
            Data = new SurveyResponseDto { Code_Tarafh = end.UserCode, SurveyInfoId = end.SurveyId, AnswerDateStart = end.StartTime!.Value, AnswerDateEnd = DateTime.Now, Response_Detail = end.UserAnswers.Select(x => new SurveyResponseDetailDto { QuestionId = x.QuestionId, RatingValue = (byte)x.Answer.Single() }).ToList() }
        });
        // The stored response gives the second question's only rating, 5. Started again by the
        // same customer, the start page answers -2 as its question number.
        Assert.Equal(new[] { "5" }, (await _program.OkAsync(new GetSurveyResultByQuestionIdQuery { SurveyInfoId = survey, QuestionId = staff })).OptionText.ToArray());
        // Having answered, the customer may not take it again.
        Assert.Equal(-2, (await _program.SendAsync(new GetUserSurveyStartPageDataQuery { SurveyId = survey, CustomerCode = customer, SessionId = "s2" }, "cookie-1")).Data.CurrentQuestionNumber);
    }
}
