/*
 * Sale invoices are checked end to end: each test builds its chart of accounts, customer, store,
 * products and a sale document type through the program's own commands. It then sends a
 * CreateInvoiceCommand, reads the invoice header to find the accounting document number, and
 * compares that document's lines with hand-worked debits and credits. The chart is created only on
 * the first SetUpAsync call in the shared program. Every other name gets a random six-character
 * suffix, so repeated setups never collide. Raw SQL counts of Factor and TblSanad show that
 * refused invoices leave no rows behind.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using DocumentState = RENNOTIA.Valtelix.Application.Enums.Accounting.DocumentState;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// A sale invoice under a document type that issues accounting documents gets its own accounting
/// document from the base factor command: the customer debited, the sales account and the tax
/// account credited. Everything it rests on is made through the program's own commands.
/// </summary>
public class SaleAccountingTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// One program instance from the class fixture is shared by every test here, so rows made by
    /// one test stay visible to the others.
    /// </summary>
    private readonly StandInProgram _program;

    public SaleAccountingTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Subsidiary account codes that SetUpAsync creates; each sits under ledger account 13, 22 or
    /// 61.
    /// </summary>
    private const long Customers = 1301, Taxes = 2201, Sales = 6101, ServicesSold = 6102, Discounts = 6103;

    /// <summary>
    /// The signed-in fiscal year, narrowed to short for the header and document queries.
    /// </summary>
    private short Year => (short)_program.LoginInfo!.CurrentYear;
    /// <summary>
    /// Every invoice is dated 40 days after StartSalMali, so a document's date can be compared with
    /// this one value.
    /// </summary>
    private DateTime Day => _program.LoginInfo!.StartSalMali!.Value.AddDays(40);

    /// <summary>
    /// Hands the request to the program's OkAsync and returns the typed result of its
    /// BaseCommandResponse.
    /// </summary>
    private Task<T> OkAsync<T>(MediatR.IRequest<RENNOTIA.Valtelix.Application.Responses.BaseCommandResponse<T>> request) => _program.OkAsync(request);

    /// <summary>
    /// Tea and Rice hold product Ids (name plus suffix), not codes; Goods is the product group code
    /// that a test can reuse for extra products.
    /// </summary>
    private sealed record Setup(long Store, long Unit, string Tea, string Rice, long Customer, long Goods);

    /// <summary>
    /// The chart (customers 1301 with the people's detail accounts, tax 2201, sales 6101, services
    /// 6102, discounts 6103), a customer with a detail account of its own, a store and two products;
    /// the chart is made once.
    /// </summary>
    private async Task<Setup> SetUpAsync()
    {
        // Sign-in comes first, because Year and Day read LoginInfo, which is set by it.
        await SignedIn.SignInWithChartCodingAsync(_program);
        var key = Guid.NewGuid().ToString("N")[..6];
        // SingleOrDefault yields 0 when no People detail group exists yet, and 0 is what triggers
        // building the chart.
        var people = (await _program.QueryAsync<long>("SELECT Code FROM Tblmoain WHERE Name = N'People'")).SingleOrDefault();
        if (people == 0)
        {
            // The created group's code is kept, because the Customers account and each customer's
            // detail account hang on it.
            people = (await OkAsync(new CreateDetailAccountGroupCommand { Id = "108", Name = "People", Level = DetailAccountLevel.D })).Code;
            await OkAsync(new CreateGroupAccountCommand { Code = 1, Name = "Assets" });
            await OkAsync(new CreateLedgerAccountCommand { Code = 13, GroupAccountCode = 1, Name = "Receivables" });
            await OkAsync(new CreateSubsidiaryAccountCommand { Code = Customers, LedgerAccountCode = 13, Name = "Customers", DetailAccountGroupCodes = [people] });
            await OkAsync(new CreateGroupAccountCommand { Code = 2, Name = "Liabilities" });
            await OkAsync(new CreateLedgerAccountCommand { Code = 22, GroupAccountCode = 2, Name = "Taxes" });
            await OkAsync(new CreateSubsidiaryAccountCommand { Code = Taxes, LedgerAccountCode = 22, Name = "Value added tax", DetailAccountGroupCodes = [] });
            await OkAsync(new CreateGroupAccountCommand { Code = 6, Name = "Income" });
            await OkAsync(new CreateLedgerAccountCommand { Code = 61, GroupAccountCode = 6, Name = "Sales" });
            await OkAsync(new CreateSubsidiaryAccountCommand { Code = Sales, LedgerAccountCode = 61, Name = "Goods sold", DetailAccountGroupCodes = [] });
            await OkAsync(new CreateSubsidiaryAccountCommand { Code = ServicesSold, LedgerAccountCode = 61, Name = "Services sold", DetailAccountGroupCodes = [] });
            await OkAsync(new CreateSubsidiaryAccountCommand { Code = Discounts, LedgerAccountCode = 61, Name = "Discounts given", DetailAccountGroupCodes = [] });
        }
        // The tax of a sale goes to the tax account that the accounting settings link.
        await OkAsync(new SetKeyValueCommand { Key = "LinkHesab", Section = "Maliyat_Moain", Value = Taxes.ToString() });

        var group = await OkAsync(new CreateCorrespondentGroupCommand { Name = "Buyers " + key, Users = Array.Empty<int>() });
        // Linking the customer to the People detail group is what gives it its own detail account,
        // later read through GetCorrespondentQuery.
        var customer = await OkAsync(new CreateCorrespondentCommand { FirstName = "Ali", LastName = "Karimi " + key, GroupCode = group, IsCustomer = true, IsActive = true, DetailAccountGroupCode = people, DefaultCurrencyCode = 1 });
        var unit = await OkAsync(new CreateUnitCommand { Name = "Piece " + key, DecimalCount = 0 });
        var goods = await OkAsync(new CreateProductGroupCommand { Name = "Goods " + key });
        foreach (var name in new[] { "Tea", "Rice" })
            await OkAsync(new CreateProductCommand { Name = name + key, Id = name + key, UnitCode = unit, GroupCode = goods, TaxTypeCode = 1, CanSale = true, CanReturn = true, SalePrice = 1000 });
        // IsAllProductCredit and IsAllUserCredit let any product and user trade through this store
        // without further setup.
        var store = await OkAsync(new CreateStoreCommand { Name = "Sales " + key, StoreType = StoreType.Normal, IsActive = true, IsAllProductCredit = true, IsAllUserCredit = true });
        return new Setup(store, unit, "Tea" + key, "Rice" + key, customer, goods);
    }

    /// <summary>A sale type (or, under parent 10, a sale return); it issues accounting documents when it is documentable.</summary>
    private async Task<int> SaleTypeAsync(bool documentable, long? sales = Sales, int parent = 1, StateInOut state = StateInOut.Out) =>
        (int)await OkAsync(new CreateDocumentTypeCommand
        {
            Name = "Sale " + Guid.NewGuid().ToString("N")[..6], ParentCode = parent, StateInOut = state, IsActive = true,
            IsDocumentable = documentable, InOutSubsidiaryAccountCode = sales, CorrespondentSubsidiaryAccountCode = Customers
        });

    /// <summary>
    /// Each tuple becomes one item line: Sum is its SumPrice and Tax its tax, with Index numbered
    /// from 1 in the order given. Currency code 1 at rate 1 keeps base and currency amounts equal
    /// unless a test overrides them.
    /// </summary>
    private CreateInvoiceCommand Invoice(Setup setup, int type, long customer, params (string ProductId, decimal Qty, decimal Sum, decimal Tax)[] lines) => new()
    {
        DocumentTypeCode = type, Date = Day, Time = "10:30:00", StoreCode = setup.Store, CorrespondentCode = customer,
        CurrencyTypeCode = 1, CurrencyRate = 1, Summary = "",
        Items = lines.Select((x, i) => new InvoiceItemParamDto { Index = i + 1, ProductId = x.ProductId, UnitCode = setup.Unit, Qty = x.Qty, SumPrice = x.Sum, Tax = x.Tax }).ToList()
    };

    /// <summary>
    /// Null when the invoice's type issued no accounting document.
    /// </summary>
    private async Task<long?> AccDocumentNumberAsync(long serial) =>
        (await OkAsync(new GetFactorHeaderQuery { Serial = serial, FiscalYear = Year })).AccDocumentNumber;

    /// <summary>
    /// Single demands exactly one row, so a COUNT query returning anything else throws here.
    /// </summary>
    private Task<long> CountAsync(string table) => _program.QueryAsync<long>($"SELECT COUNT(*) FROM {table}").ContinueWith(x => x.Result.Single());

    [Fact]
    public async Task A_sale_invoice_issues_its_accounting_document_debiting_the_customer_and_crediting_sales_and_tax()
    {
        var setup = await SetUpAsync();
        var type = await SaleTypeAsync(documentable: true);
        // The customer's detail account, expected on the customer line only.
        var detail = (await OkAsync(new GetCorrespondentQuery { Code = setup.Customer })).DetailAccountCode;

        // Customer debit is 2400 + 900 + 216 = 3516, sales credit 2400 + 900 = 3300, tax credit
        // 216, so debits equal credits.
        var first = await OkAsync(Invoice(setup, type, setup.Customer, (setup.Tea, 2, 2400, 216), (setup.Rice, 1, 900, 0)));
        var second = await OkAsync(Invoice(setup, type, setup.Customer, (setup.Rice, 3, 2700, 243)));

        var number = await AccDocumentNumberAsync(first);
        Assert.NotNull(number);
        var document = await OkAsync(new GetDocumentQuery { Number = number.Value, FiscalYear = Year });
        // A newly issued document is expected in the Temp state.
        Assert.Equal(DocumentState.Temp, document.State);
        Assert.Equal(Day.Date, document.Date.Date);
        // The customer owes the goods and their tax; sales and tax are credited.
        Assert.Equal(new[] { (Customers, (long?)detail, 3516m, 0m), (Taxes, null, 0m, 216m), (Sales, null, 0m, 3300m) },
            document.Items!.Select(x => (x.SubsidiaryAccountCode!.Value, x.DetailAccountCode, x.Debit, x.Credit)).OrderBy(x => x.Item1));
        // The next invoice takes the next accounting document.
        Assert.Equal(number + 1, await AccDocumentNumberAsync(second));
    }

    [Fact]
    public async Task A_service_goes_to_its_own_sale_account_and_a_discount_to_the_linked_discount_account()
    {
        var setup = await SetUpAsync();
        var delivery = "Delivery" + Guid.NewGuid().ToString("N")[..6];
        // IsServices with SaleServiceAccount sends this product's sale to ServicesSold instead of
        // the type's Sales account.
        await OkAsync(new CreateProductCommand { Name = delivery, Id = delivery, UnitCode = setup.Unit, GroupCode = setup.Goods, TaxTypeCode = 1, CanSale = true, IsServices = true, SalePrice = 500,
            SaleServiceAccount = new() { SubsidiaryCode = ServicesSold } });
        await OkAsync(new SetKeyValueCommand { Key = "LinkHesab", Section = "Takhfif_Moain", Value = Discounts.ToString() });
        var command = Invoice(setup, await SaleTypeAsync(documentable: true), setup.Customer, (setup.Tea, 2, 2400, 0), (delivery, 1, 500, 0));
        // The 400 discount is on the Tea line only: the customer owes 2400 + 500 − 400 = 2500, and
        // debits 2500 + 400 equal credits 2400 + 500.
        command.Items.First().Discount = 400;

        var number = await AccDocumentNumberAsync(await OkAsync(command));
        var document = await OkAsync(new GetDocumentQuery { Number = number!.Value, FiscalYear = Year });
        // The service is credited apart from the goods; the discount is debited; the customer owes the rest.
        Assert.Equal(new[] { (Customers, 2500m, 0m), (Sales, 0m, 2400m), (ServicesSold, 0m, 500m), (Discounts, 400m, 0m) },
            document.Items!.Select(x => (x.SubsidiaryAccountCode!.Value, x.Debit, x.Credit)).OrderBy(x => x.Item1));
    }

    [Fact]
    public async Task A_sale_return_debits_sales_and_credits_the_customer()
    {
        var setup = await SetUpAsync();
        // Parent 10 with StateInOut.In makes a return type, which reverses the sale posting.
        var type = await SaleTypeAsync(documentable: true, parent: 10, state: StateInOut.In);

        var number = await AccDocumentNumberAsync(await OkAsync(Invoice(setup, type, setup.Customer, (setup.Tea, 1, 1200, 0), (setup.Rice, 1, 900, 0))));
        var document = await OkAsync(new GetDocumentQuery { Number = number!.Value, FiscalYear = Year });
        // Customer credit and Sales debit are both 1200 + 900 = 2100.
        Assert.Equal(new[] { (Customers, 0m, 2100m), (Sales, 2100m, 0m) }, document.Items!.Select(x => (x.SubsidiaryAccountCode!.Value, x.Debit, x.Credit)).OrderBy(x => x.Item1));
    }

    [Fact]
    public async Task An_invoice_in_another_currency_posts_its_base_amounts_and_keeps_the_currency_amounts()
    {
        var setup = await SetUpAsync();
        var dollar = await OkAsync(new CreateCurrencyTypeCommand { Name = "Dollar " + Guid.NewGuid().ToString("N")[..6], DecimalCount = 2 });
        // Line sums are in the invoice currency: 3 + 2 = 5, and at rate 5000 the base amount is 5
        // × 5000 = 25000, while the currency columns keep 5.
        var command = Invoice(setup, await SaleTypeAsync(documentable: true), setup.Customer, (setup.Tea, 1, 3, 0), (setup.Rice, 1, 2, 0));
        (command.CurrencyTypeCode, command.CurrencyRate) = (dollar, 5000);

        var number = await AccDocumentNumberAsync(await OkAsync(command));
        var document = await OkAsync(new GetDocumentQuery { Number = number!.Value, FiscalYear = Year });
        Assert.Equal(new[] { (Customers, dollar, 25000m, 0m, 5m, 0m), (Sales, dollar, 0m, 25000m, 0m, 5m) },
            document.Items!.Select(x => (x.SubsidiaryAccountCode!.Value, x.CurrencyTypeCode, x.Debit, x.Credit, x.CurrencyDebit, x.CurrencyCredit)).OrderBy(x => x.Item1));
    }

    [Fact]
    public async Task A_type_that_issues_no_documents_gives_none_and_a_documentable_type_needs_its_accounts()
    {
        var setup = await SetUpAsync();
        // Counts are taken before each case, so any leftover row from a refused invoice would show
        // up as a difference.
        var documents = await CountAsync("TblSanad");

        // Not documentable: the invoice is made, with no accounting document.
        var plain = await OkAsync(Invoice(setup, await SaleTypeAsync(documentable: false), setup.Customer, (setup.Tea, 1, 1200, 0), (setup.Rice, 1, 900, 0)));
        Assert.Null(await AccDocumentNumberAsync(plain));
        Assert.Equal(documents, await CountAsync("TblSanad"));

        // Invoices are counted after the plain invoice, so only the refused ones below could
        // change this number.
        var invoices = await CountAsync("Factor");
        // Documentable with no sales account: refused, and neither the invoice nor a document stays.
        var noSalesType = await SaleTypeAsync(documentable: true, sales: null);
        // SendAsync is used instead of OkAsync so that the refusal surfaces as the exception being
        // tested.
        var noSales = await Assert.ThrowsAsync<ApplicationException>(() => _program.SendAsync(Invoice(setup, noSalesType, setup.Customer, (setup.Tea, 1, 1200, 0))));
        Assert.Contains("سرفصل فروش کالا", noSales.Message);
        // Tax on a line with no tax account linked in the settings: refused.
        await OkAsync(new SetKeyValueCommand { Key = "LinkHesab", Section = "Maliyat_Moain", Value = "" });
        var type = await SaleTypeAsync(documentable: true);
        // Only a line with nonzero tax, 108 here, needs the tax account, so this refusal depends
        // on that amount.
        var noTax = await Assert.ThrowsAsync<ApplicationException>(() => _program.SendAsync(Invoice(setup, type, setup.Customer, (setup.Tea, 1, 1200, 108))));
        Assert.Contains("حساب ارزش افزوده تعیین نشده", noTax.Message);
        // Both counts unchanged shows the invoice and its document are kept together or not at
        // all.
        Assert.Equal((invoices, documents), (await CountAsync("Factor"), await CountAsync("TblSanad")));
    }

    [Fact]
    public async Task A_customer_without_a_detail_account_is_refused_by_the_accounting_document_s_validator()
    {
        var setup = await SetUpAsync();
        var invoices = await CountAsync("Factor");
        // A contact known by a mobile number only has no detail account, and the customers account takes the people's.
        var group = await OkAsync(new CreateCorrespondentGroupCommand { Name = "Walk-ins " + Guid.NewGuid().ToString("N")[..6], Users = Array.Empty<int>() });
        // No DetailAccountGroupCode is given, and the random four-digit suffix keeps the mobile
        // number distinct across runs.
        var walkIn = await OkAsync(new CreateCorrespondentCommand { FirstName = "Walk", LastName = "In", GroupCode = group, MobileNo = "0912555" + Random.Shared.Next(1000, 9999), IsActive = true, IsAudience = true });

        var type = await SaleTypeAsync(documentable: true);
        // Here the refusal comes as a ValidationException, unlike the ApplicationException in the
        // missing-account cases.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(Invoice(setup, type, walkIn, (setup.Tea, 1, 1200, 0))));
        Assert.Contains("امکان ثبت حساب تفصیل خالی", refused.Message);
        // The refused invoice leaves no Factor row behind.
        Assert.Equal(invoices, await CountAsync("Factor"));
    }
}
