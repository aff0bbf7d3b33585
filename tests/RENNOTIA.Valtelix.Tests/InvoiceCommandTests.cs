/*
 * Checks that the sale invoice and shop invoice commands store their documents with the expected
 * document type, product codes and signed quantities. Each test first calls SetUpAsync, which
 * signs in and builds a fresh unit, group, two products, store, sale document type and customer
 * under a random name suffix. The test then sends two invoices and reads them back through the
 * factor queries and through a raw query on RizFactor. The sale test also checks that a row in a
 * unit the product cannot use is refused.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The sale invoice and the shop invoice commands send the base factor command with the document type by its code and
/// the products by their id or code only; the base factor command is completed before it is sent.
/// </summary>
public class InvoiceCommandTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// One instance of the program, shared by both tests of the class through IClassFixture; every
    /// command, query and SQL read goes through it.
    /// </summary>
    private readonly StandInProgram _program;

    public InvoiceCommandTests(StandInProgram program) => _program = program;

    /// <summary>
    /// The signed-in user's fiscal year, narrowed to short; both the raw line query and the factor
    /// queries take it to find the invoices just made.
    /// </summary>
    private short Year => (short)_program.LoginInfo!.CurrentYear;
    /// <summary>
    /// Every invoice is dated 40 days after StartSalMali; the two ! operators assume LoginInfo and
    /// StartSalMali are set once a test has signed in.
    /// </summary>
    private DateTime Day => _program.LoginInfo!.StartSalMali!.Value.AddDays(40);

    /// <summary>
    /// Returns the codes the create commands answered with: the sale document type (cast to int,
    /// the type the invoice command takes), the store, the unit, each product as its code paired
    /// with its id, and the customer.
    /// </summary>
    private async Task<(int Sale, long Store, long Unit, (long Code, string Id) Tea, (long Code, string Id) Rice, long Customer)> SetUpAsync()
    {
        // The discard keeps the signed-in client alive until the method returns, when the using
        // declaration disposes it.
        using var _ = await SignedIn.CreateClientAsync(_program);
        // The first six hex digits of a new GUID are appended to every name and product id, so a
        // second call does not reuse names or ids made by the first.
        var key = Guid.NewGuid().ToString("N")[..6];
        var unit = (await _program.SendAsync(new CreateUnitCommand { Name = "Piece " + key, DecimalCount = 0 })).Data;
        var group = (await _program.SendAsync(new CreateProductGroupCommand { Name = "Goods " + key })).Data;
        // Each product is made in the new unit and group with sale allowed at 1000; its id is the
        // name plus the key (for example Tea followed by six hex digits), and the pair returned is
        // the created code with that id.
        async Task<(long, string)> Product(string name) =>
            ((await _program.SendAsync(new CreateProductCommand { Name = name, Id = name + key, UnitCode = unit, GroupCode = group, TaxTypeCode = 1, CanSale = true, SalePrice = 1000 })).Data, name + key);
        var tea = await Product("Tea");
        var rice = await Product("Rice");
        var store = (await _program.SendAsync(new CreateStoreCommand { Name = "Sales " + key, StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true })).Data;
        // The sale type goes out (StateInOut.Out) under ParentCode 1, and the invoice command is
        // later given its code directly.
        var sale = (await _program.SendAsync(new CreateDocumentTypeCommand { Name = "Sale " + key, ParentCode = 1, StateInOut = StateInOut.Out, IsActive = true })).Data;
        var customer = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Ali", LastName = "Karimi", Type = 1, NationalCode = "0012345678", IsActive = true })).Data;
        return ((int)sale, store, unit, tea, rice, customer);
    }

    /// <summary>
    /// Reads the Code_kala of every line of one factor in the current year, ordered by the line's
    /// Code; the tests expect this to follow the order the items were sent in.
    /// </summary>
    private async Task<long[]> LineProductsAsync(long serial) =>
        (await _program.QueryAsync<long>("SELECT Code_kala FROM RizFactor WHERE Factor_No = @Serial AND SalMali = @Year ORDER BY Code", new { Serial = serial, Year })).ToArray();

    [Fact]
    public async Task Sale_invoices_name_their_products_by_id_and_are_made_through_the_base_factor()
    {
        var setup = await SetUpAsync();
        // Builds a sale invoice for the setup's customer, store and sale type in currency 1 at
        // rate 1, numbering rows from 1 and naming each product only by its id string.
        CreateInvoiceCommand Invoice(params (string ProductId, decimal Qty, decimal Sum)[] lines) => new()
        {
            DocumentTypeCode = setup.Sale, Date = Day, Time = "10:30:00", StoreCode = setup.Store, CorrespondentCode = setup.Customer,
            CurrencyTypeCode = 1, CurrencyRate = 1, Summary = "",
            Items = lines.Select((x, i) => new InvoiceItemParamDto { Index = i + 1, ProductId = x.ProductId, UnitCode = setup.Unit, Qty = x.Qty, SumPrice = x.Sum }).ToList()
        };

        // The first invoice holds tea 2 for 2400 and rice 1 for 900; the second holds rice 3 for
        // 2700.
        var first = await _program.SendAsync(Invoice((setup.Tea.Id, 2, 2400), (setup.Rice.Id, 1, 900)));
        var second = await _program.SendAsync(Invoice((setup.Rice.Id, 3, 2700)));
        // Each invoice answers with its own serial, which is the value the header, line and raw
        // queries take.
        Assert.NotEqual(first.Data, second.Data);
        // A sale's lines are kept with their quantities negative (going out).
        Assert.Equal(new[] { -2m, -1m }, (await _program.SendAsync(new GetRizFactorQuery { Serial = first.Data, FiscalYear = Year })).Data.OrderBy(x => x.Code).Select(x => x.Qty));
        // The ids sent were turned into the product codes made in SetUpAsync, tea's line first and
        // rice's second.
        Assert.Equal(new[] { setup.Tea.Code, setup.Rice.Code }, await LineProductsAsync(first.Data));
        // The second invoice's header carries the very sale type code the command named.
        Assert.Equal(setup.Sale, (await _program.SendAsync(new GetFactorHeaderQuery { Serial = second.Data, FiscalYear = Year })).Data.DocumentTypeCode);

        // A row in another unit than the product's, with no secondary unit linking them, is refused.
        var otherUnit = (await _program.SendAsync(new CreateUnitCommand { Name = "Box " + Guid.NewGuid().ToString("N")[..6], DecimalCount = 0 })).Data;
        // The command is built first and its only row's unit is then switched to the Box unit,
        // which has no link to the product's own unit.
        var command = Invoice((setup.Tea.Id, 1, 1200));
        command.Items.Single().UnitCode = otherUnit;
        // The refusal is a ValidationException, and its message names row 1, the Index given to
        // the first item.
        var error = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(command));
        Assert.Contains("ردیف 1 واحد کالا نامعتبر است", error.Message);
    }

    [Fact]
    public async Task Shop_invoices_take_the_top_sale_type_and_name_their_products_by_code_and_id()
    {
        var setup = await SetUpAsync();
        // A shop invoice names its type only through the parent Sale and the POS shop system, and
        // each product by both its code and its id.
        CreateShopInvoiceCommand Invoice(params ((long Code, string Id) Product, decimal Qty, decimal Sum)[] lines) => new()
        {
            DocumentTypeParentCode = SaleDocumentTypeParent.Sale, ShopSystemCode = ShopSystemType.POS, Date = Day, Time = "11:00:00",
            StoreCode = setup.Store, CorrespondentCode = setup.Customer, Summary = "",
            Items = lines.Select((x, i) => new ShopInvoiceItemParamDto { Index = i + 1, ProductCode = x.Product.Code, ProductId = x.Product.Id, UnitCode = setup.Unit, Qty = x.Qty, SumPrice = x.Sum }).ToList()
        };

        // The first shop invoice holds tea 1 for 1200 and rice 2 for 1800; the second holds tea 4
        // for 4800.
        var first = await _program.SendAsync(Invoice((setup.Tea, 1, 1200), (setup.Rice, 2, 1800)));
        var second = await _program.SendAsync(Invoice((setup.Tea, 4, 4800)));
        // The two shop invoices get different serials.
        Assert.NotEqual(first.Data, second.Data);
        // The second invoice's single line is tea going out, so 4 is stored as -4.
        Assert.Equal(-4m, (await _program.SendAsync(new GetRizFactorQuery { Serial = second.Data, FiscalYear = Year })).Data.Single().Qty);
        // The product codes come back in row order, tea then rice, matching the codes SetUpAsync
        // made.
        Assert.Equal(new[] { setup.Tea.Code, setup.Rice.Code }, await LineProductsAsync(first.Data));
        // The type is the top one under the sale model, whichever sale type that is.
        Assert.Equal((int)SaleDocumentTypeParent.Sale, (await _program.SendAsync(new GetFactorHeaderQuery { Serial = first.Data, FiscalYear = Year })).Data.DocumentTypeParentCode);
    }
}
