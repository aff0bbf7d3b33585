/*
 * Runs the Treasury module end to end through the started program's IMediator, with each test
 * signing in first so that StandInProgram.SendAsync carries a login. Every test of the class
 * shares one StandInProgram through IClassFixture, and so one database. Rows one test writes stay
 * for the next, which is why EnsureAccountsAsync checks for an account before building the chart,
 * and why most assertions filter by name, code or serial instead of counting whole lists. Refusals
 * show up in two ways: some as a ValidationException thrown out of SendAsync, others as a response
 * whose Error is set, and each test checks the kind it meets. Later tests read the accounting
 * documents that treasury operations issue, through AccLinesAsync, as sorted (subsidiary, debit,
 * credit) lines.
 */
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.CostIncome.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Command;
using RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Command;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;
using RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Command;
using RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Queries;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopPayment;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopReceipt;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Treasury.ShopPayment.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.ShopReceipt.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using RENNOTIA.Valtelix.Application.Enums.Treasury.Pos;
using RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument.Param;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Receipt.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using DocumentState = RENNOTIA.Valtelix.Application.Enums.Accounting.DocumentState;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The Treasury module's jobs through the started program on the stand-in. Treasury has no route
/// but PosType (SaleRouteTests), so its requests go through the program's IMediator, signed in.
/// </summary>
public class TreasuryModuleTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// The fixture that every test of this class shares: one started program over one database.
    /// Data a test writes is still there for whichever tests the runner starts after it.
    /// </summary>
    private readonly StandInProgram _program;

    /// <summary>
    /// xUnit passes the same StandInProgram instance to each test's constructor, and the class
    /// keeps it for SendAsync, QueryAsync and ExecuteAsync.
    /// </summary>
    public TreasuryModuleTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Walks one capitalist type through create, update, read, search, list and delete, and then
    /// checks the refusal of an empty name.
    /// </summary>
    [Fact]
    public async Task Capitalist_types_are_made_read_updated_and_deleted()
    {
        // The client itself goes unused. Creating it signs the admin in and sets
        // _program.LoginInfo, which SendAsync puts on every request below, and the using disposes
        // the client when the test ends.
        using var client = await SignedIn.CreateClientAsync(_program);

        // Each create answers with the new type's code in Data, so two creates have to give two
        // different codes.
        var petty = await _program.SendAsync(new CreateCapitalistTypeCommand { Name = "Petty cash" });
        var travel = await _program.SendAsync(new CreateCapitalistTypeCommand { Name = "Travel" });
        Assert.NotEqual(petty.Data, travel.Data);

        // The update's own response is not checked; the read that follows is what shows the new
        // name was stored.
        await _program.SendAsync(new UpdateCapitalistTypeCommand { Code = travel.Data, Name = "Travel advance" });
        var one = await _program.SendAsync(new GetCapitalistTypeQuery { Code = travel.Data });
        Assert.Equal("Travel advance", one.Data.Name);

        // The search matches part of a name, so "advance" is expected to find the renamed type and
        // not Petty cash.
        var items = await _program.SendAsync(new GetCapitalistTypeItemsQuery { Search = "advance" });
        Assert.Equal(new[] { travel.Data }, items.Data.Result.Select(x => x.Code));

        // Once Petty cash is deleted, the full list holds only the renamed type's name, so the
        // list reflects the delete straight away.
        await _program.SendAsync(new DeleteCapitalistTypeCommand { Code = petty.Data });
        var list = await _program.SendAsync(new GetCapitalistTypeListQuery());
        Assert.Equal(new[] { "Travel advance" }, list.Data.Result.Select(x => x.Name));

        // An empty name is refused by a ValidationException thrown out of SendAsync, not by a
        // response whose Error is set. The exception's message has to hold the validator's text
        // asserted below.
        var empty = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCapitalistTypeCommand { Name = "" }));
        Assert.Contains("عنوان نوع تنخواه دار وارد نشده است", empty.Message);
    }

    /// <summary>
    /// Cash flows carry a Type. Cost ones and Income ones are read apart, and an inactive one is
    /// left out of the choice list but kept in the full list.
    /// </summary>
    [Fact]
    public async Task Cash_flows_are_kept_apart_by_payment_and_receipt()
    {
        using var client = await SignedIn.CreateClientAsync(_program);

        // Rent and Old rent are both of type Cost; only Old rent is inactive, which is what the
        // choice list check below depends on.
        var rent = await _program.SendAsync(new CreateCashFlowCommand { Name = "Rent", IsActive = true, Type = CostIncomeCommandType.Cost });
        var sales = await _program.SendAsync(new CreateCashFlowCommand { Name = "Sales", IsActive = true, Type = CostIncomeCommandType.Income });
        var old = await _program.SendAsync(new CreateCashFlowCommand { Name = "Old rent", IsActive = false, Type = CostIncomeCommandType.Cost });

        // The full Cost list holds the inactive cash flow as well as the active one.
        var payments = await _program.SendAsync(new GetAllCashFlowQuery { Type = CostIncomeCommandType.Cost });
        // Other tests add cash flows to the same database, so only names holding "rent", in any
        // case, are compared. They are sorted first because the list's own order is not part of
        // the check.
        Assert.Equal(new[] { "Old rent", "Rent" }, payments.Data.Result.Select(x => x.Name).Where(x => x.Contains("rent", StringComparison.OrdinalIgnoreCase)).OrderBy(x => x));

        // The choice lists hold active cash flows only.
        var items = await _program.SendAsync(new GetCashFlowItemsQuery { Type = CostIncomeCommandType.Cost });
        // Rent is active, so its code is among the choices.
        Assert.Contains(rent.Data, items.Data.Result.Select(x => x.Code));
        // Old rent was made with IsActive false, so its code is not among them.
        Assert.DoesNotContain(old.Data, items.Data.Result.Select(x => x.Code));

        // The update gives the code, a new name and IsActive but no Type; the read after it checks
        // that the name took.
        await _program.SendAsync(new UpdateCashFlowCommand { Code = sales.Data, Name = "Sales in cash", IsActive = true });
        var one = await _program.SendAsync(new GetCashFlowQuery { Code = sales.Data });
        Assert.Equal("Sales in cash", one.Data.Name);

        // Deleting Old rent by its code leaves Rent alone among the rent-named cash flows of type
        // Cost.
        await _program.SendAsync(new DeleteCashFlowCommand { Code = old.Data });
        var left = await _program.SendAsync(new GetAllCashFlowQuery { Type = CostIncomeCommandType.Cost });
        Assert.Equal(new[] { "Rent" }, left.Data.Result.Select(x => x.Name).Where(x => x.Contains("rent", StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Identifiers of cost and income types can be given outright or left at 0, and a taken one is
    /// refused.
    /// </summary>
    [Fact]
    public async Task Cost_and_income_types_take_identifiers_that_are_not_used_yet()
    {
        using var client = await SignedIn.CreateClientAsync(_program);

        // Fuel asks for identifier 7 outright.
        var fuel = await _program.SendAsync(new CreateCostIncomeTypeCommand { Id = 7, Name = "Fuel", Type = CostIncomeCommandType.Cost });
        // An identifier left at 0 is the next one after the highest.
        var rent = await _program.SendAsync(new CreateCostIncomeTypeCommand { Name = "Rent income", Type = CostIncomeCommandType.Income });
        // Worked through: Fuel holds 7, and Rent income, left at 0, took 8 as the next after the
        // highest.
        var next = await _program.SendAsync(new GetCostIncomeTypeMaxIdQuery());
        // So the maximum-identifier query answers 9.
        Assert.Equal(9, next.Data);

        // Identifier 7 already belongs to Fuel, so a second type asking for it is refused by
        // validation, even under another name.
        var taken = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCostIncomeTypeCommand { Id = 7, Name = "Fuel again", Type = CostIncomeCommandType.Cost }));
        Assert.Contains("شناسه تکراری است", taken.Message);

        // Fuel keeps identifier 7 while it is renamed, so its own identifier does not count as
        // taken when it is updated.
        await _program.SendAsync(new UpdateCostIncomeTypeCommand { Code = fuel.Data, Id = 7, Name = "Fuel and oil", Type = CostIncomeCommandType.Cost });
        // The delete names the Type as well as the code of the row to remove.
        await _program.SendAsync(new DeleteCostIncomeTypeCommand { Code = rent.Data, Type = CostIncomeCommandType.Income });
        // This is read straight from the table, not through a query of the program.
        var kept = await _program.QueryAsync<string>("SELECT Name FROM Trs_Hazineh_Daramad");
        // After the rename and the delete, the table holds just the renamed Fuel.
        Assert.Equal(new[] { "Fuel and oil" }, kept);
    }

    /// <summary>
    /// A cheque book's sheets are made from its number range, and a book is refused when it has no
    /// valid first number.
    /// </summary>
    [Fact]
    public async Task Cheque_books_list_their_sheets_from_first_to_last_number()
    {
        using var client = await SignedIn.CreateClientAsync(_program);

        // The range 100 to 104 includes both ends, so it gives five sheets, 100 through 104.
        var first = await _program.SendAsync(new CreateChequeBookCommand { Name = "Book A", BankCode = 1, PrintForm = "1", FromNumber = 100, ToNumber = 104 });
        // A second book on the same bank, so that the sheet count can show each book keeps only
        // its own sheets.
        var second = await _program.SendAsync(new CreateChequeBookCommand { Name = "Book B", BankCode = 1, PrintForm = "1", FromNumber = 200, ToNumber = 201 });
        Assert.NotEqual(first.Data, second.Data);

        // Sheets come back ordered by number from the first to the last.
        var sheets = await _program.SendAsync(new GetAllChequeBookSheetQuery { ChequeBookCode = first.Data });
        Assert.Equal(new long[] { 100, 101, 102, 103, 104 }, sheets.Data.Result.Select(x => x.Number));
        // Every new sheet starts in State 0. The payment edit test below shows a sheet leaving 0
        // once its cheque is issued.
        Assert.All(sheets.Data.Result, x => Assert.Equal(0, x.State));
        // The second book's query leaves out the first book's five sheets.
        var others = await _program.SendAsync(new GetAllChequeBookSheetQuery { ChequeBookCode = second.Data });
        // Worked through: 200 to 201 gives RecordCount 2.
        Assert.Equal(2, others.Data.RecordCount);

        // FromNumber 0 is refused by the validator even with a valid ToNumber.
        var blank = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateChequeBookCommand { Name = "Book C", BankCode = 1, PrintForm = "1", FromNumber = 0, ToNumber = 5 }));
        Assert.Contains("از شماره درست وارد نشده است", blank.Message);
    }

    /// <summary>
    /// Calls for a terminal that does not exist come back refused and leave nothing in the terminal
    /// log.
    /// </summary>
    [Fact]
    public async Task Terminal_results_and_payments_for_an_unknown_terminal_are_refused_and_not_logged()
    {
        // Signing in sets the login that the requests below carry.
        using var client = await SignedIn.CreateClientAsync(_program);

        // No terminal has TerminalID T-404.
        var logged = await _program.SendAsync(new LogPosCommand { TerminalID = "T-404", ResponseCode = "00", TraceNumber = "77" });
        // LogPosCommand does not throw here; it answers with Error set.
        Assert.True(logged.Error);
        // The refusal message holds the text asserted here.
        Assert.Contains("کارتخوان وجود ندارد", logged.Message);

        // PosCode 404 matches no terminal either, and the send also comes back with Error set
        // instead of throwing.
        var sent = await _program.SendAsync(new SendPosCommand { PosCode = 404, Price = 1000 });
        Assert.True(sent.Error);

        // Neither refused call wrote a row to the log under code 404.
        var log = await _program.SendAsync(new GetAllPosLogQuery { Code = 404 });
        // The log's result for that code is empty.
        Assert.Empty(log.Data.Result);
    }

    /// <summary>
    /// Two malformed requests are refused before any treasury document is written.
    /// </summary>
    [Fact]
    public async Task Payments_and_receipts_with_an_empty_line_or_no_serial_are_refused_and_write_no_document()
    {
        // Signing in sets the login that the requests below carry.
        using var client = await SignedIn.CreateClientAsync(_program);
        // The document count is taken first, so that the end can compare it with the count after
        // the refusals, whatever documents other tests left.
        var before = (await _program.SendAsync(new GetAllTreasuryDocumentQuery())).Data.Result.Count();

        // A payment line with an Amount but no Cash, Bank or cheque part is refused.
        var payment = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreatePaymentCommand
        {
            Summary = "Rent", Date = DateTime.Today, Items = new[] { new PaymentItemCommandDto { Amount = 500 } }
        }));
        // The message is formatted with the row number, 1 for the first line.
        Assert.Contains(string.Format("ردیف {0} اطلاعات مربوط به دریافت وارد نشده است", 1), payment.Message);

        // An UpdateReceiptCommand with no Serial is refused even though its single line has an
        // Income part.
        var receipt = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new UpdateReceiptCommand
        {
            Summary = "Sale", Date = DateTime.Today, Items = new[] { new ReceiptItemCommandDto { Amount = 500, Income = new ReceiptItemIncomeCommandDto() } }
        }));
        // The refusal's message holds the text for the missing serial.
        Assert.Contains("سریال سند خزانه وارد نشده است", receipt.Message);

        // Reading the full list again after the two refusals.
        var documents = await _program.SendAsync(new GetAllTreasuryDocumentQuery());
        // The count is the same as before, so neither refused request added a document.
        Assert.Equal(before, documents.Data.Result.Count());
    }

    /// <summary>
    /// Every test from here on signs in through this, with the chart coding in place. The
    /// four-digit subsidiary codes such as 1101, the two-digit ledgers and the one-digit groups fit
    /// the lengths set there.
    /// </summary>
    private Task SignInAsync() => SignedIn.SignInWithChartCodingAsync(_program);

    /// <summary>
    /// Sends through the program, asserts that Error is not set and gives back Data. A refusal
    /// returned inside a response therefore fails the test at once, with the program's message.
    /// </summary>
    private Task<T> OkAsync<T>(MediatR.IRequest<RENNOTIA.Valtelix.Application.Responses.BaseCommandResponse<T>> request) => _program.OkAsync(request);

    /// <summary>
    /// The accounts treasury rests on, made once through Accounting's commands: cash 1101, cheques
    /// in hand 1102, floating cheques 1103, guarantees 1104, payable cheques 2101, suppliers 2102;
    /// the detail group of banks and cash desks (990107) and the correspondent group 1.
    /// </summary>
    private async Task EnsureAccountsAsync()
    {
        // Signs in on every call, even when the accounts already stand, so that the calling test
        // runs with a login and the chart coding.
        await SignInAsync();
        // The class's tests share one database, so the chart is built only once. If subsidiary
        // 2102, among the last rows this method makes, is already in Tblmoain, the method returns
        // early.
        if ((await _program.QueryAsync<long>("SELECT Code FROM Tblmoain WHERE Code = 2102")).Any()) return;
        // Group 1 comes first, because ledger 11 is made under it.
        await OkAsync(new CreateGroupAccountCommand { Code = 1, Name = "Assets" });
        // A ledger code starts with its group's digit: 11 under group 1.
        await OkAsync(new CreateLedgerAccountCommand { Code = 11, GroupAccountCode = 1, Name = "Current assets" });
        // Group 2 comes before its ledger in the same way.
        await OkAsync(new CreateGroupAccountCommand { Code = 2, Name = "Liabilities" });
        // Ledger 21 is made under group 2.
        await OkAsync(new CreateLedgerAccountCommand { Code = 21, GroupAccountCode = 2, Name = "Payables" });
        // Four subsidiaries under ledger 11, from 1101 to 1104, with no detail account groups
        // attached.
        foreach (var (code, name) in new[] { (1101L, "Cash"), (1102L, "Cheques in hand"), (1103L, "Floating cheques"), (1104L, "Guarantees") })
            await OkAsync(new CreateSubsidiaryAccountCommand { Code = code, LedgerAccountCode = 11, Name = name, DetailAccountGroupCodes = [] });
        // Two subsidiaries under ledger 21, 2101 and 2102, also with no detail groups attached.
        foreach (var (code, name) in new[] { (2101L, "Payable cheques"), (2102L, "Suppliers") })
            await OkAsync(new CreateSubsidiaryAccountCommand { Code = code, LedgerAccountCode = 21, Name = name, DetailAccountGroupCodes = [] });
        // The detail group is made with a three-character Id, to fit the detail group length 3.
        // BanksGroup below is the code bank accounts and desks are then made under.
        await OkAsync(new CreateDetailAccountGroupCommand { Id = "107", Name = "Banks and desks", Level = DetailAccountLevel.D });
        // The people group, whose code PeopleGroup is what CorrespondentAsync uses.
        await OkAsync(new CreateDetailAccountGroupCommand { Id = "108", Name = "People", Level = DetailAccountLevel.D });
        // A correspondent group open to all users' credit, with no users listed.
        // CorrespondentAsync puts its correspondents in group 1.
        await OkAsync(new CreateCorrespondentGroupCommand { Name = "Suppliers", IsAllUserCredit = true, Users = Array.Empty<int>() });
    }

    /// <summary>
    /// Codes of the two detail groups that EnsureAccountsAsync makes with Id 107 and 108. Bank
    /// accounts and cash desks take their detail accounts under the first, correspondents under the
    /// second.
    /// </summary>
    private const long BanksGroup = 990107, PeopleGroup = 990108;

    /// <summary>
    /// Makes an active bank account in the banks group, with cash on 1101, floating cheques on 1103
    /// and payable cheques on 2101. A guarantee subsidiary and a currency other than 1 are
    /// optional, and the new account's code comes back.
    /// </summary>
    private Task<long> BankAsync(string name, long? guarantee = null, long currency = 1) => OkAsync(new CreateBankAccountCommand
    {
        Name = name, DetailAccountGroupCode = BanksGroup, CurrencyTypeCode = currency, CashSubsidiaryAccountCode = 1101,
        FloatingChequeSubsidiaryAccountCode = 1103, PayableChequeSubsidiaryAccountCode = 2101, GuaranteeSubsidiaryAccountCode = guarantee, IsActive = true
    });

    /// <summary>
    /// Makes an active cash desk in currency 1, open to all users, with cash on 1101 and cheques in
    /// hand on 1102, and gives back its code.
    /// </summary>
    private Task<long> CashDeskAsync(string name) => OkAsync(new CreateCashDeskCommand
    {
        Name = name, DetailAccountGroupCode = BanksGroup, CurrencyTypeCode = 1, CashSubsidiaryAccountCode = 1101,
        ChequeSubsidiaryAccountCode = 1102, IsAllUserCredit = true, Users = Array.Empty<int>(), IsActive = true
    });

    /// <summary>A supplier of the correspondent group 1, with a detail account of its own in the people group.</summary>
    private Task<long> CorrespondentAsync(string name) => OkAsync(new CreateCorrespondentCommand
        { FirstName = name, LastName = "", GroupCode = 1, IsSupplier = true, IsActive = true, DetailAccountGroupCode = PeopleGroup, DefaultCurrencyCode = 1 });

    /// <summary>
    /// Bank accounts get detail accounts named after them, can be searched and deleted, and are
    /// refused without a cash subsidiary.
    /// </summary>
    [Fact]
    public async Task Bank_accounts_are_made_with_their_detail_accounts_read_listed_and_deleted()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        // Only the city bank gets the guarantee subsidiary 1104.
        var city = await BankAsync("City bank", guarantee: 1104);
        var trade = await BankAsync("Trade bank");

        // The read fills in names: the detail account carries the bank's name.
        var read = await OkAsync(new GetBankAccountQuery { Code = city });
        Assert.Equal("City bank", read.DetailAccountName);
        // The detail account sits in the banks group.
        Assert.Equal(BanksGroup, read.DetailAccountGroupCode);
        // The guarantee subsidiary's name is that of 1104.
        Assert.Equal("Guarantees", read.GuaranteeSubsidiaryAccountName);
        // With no guarantee subsidiary given, its name reads back null.
        Assert.Null((await OkAsync(new GetBankAccountQuery { Code = trade })).GuaranteeSubsidiaryAccountName);

        // Renames the trade bank. Because the update names its detail account outright, that
        // account is taken as one code above the city bank's, the one made right after it.
        await OkAsync(new UpdateBankAccountCommand { Code = trade, Name = "Trade bank north", DetailAccountCode = read.DetailAccountCode + 1, CashSubsidiaryAccountCode = 1101,
            FloatingChequeSubsidiaryAccountCode = 1103, PayableChequeSubsidiaryAccountCode = 2101, IsActive = true });
        // The search on "north" matches only the renamed trade bank.
        var items = await OkAsync(new GetBankAccountItemsQuery { Search = "north" });
        Assert.Equal(new[] { trade }, items.Result.Select(x => x.Code));

        // Deletes the city bank by its code.
        await OkAsync(new DeleteBankAccountCommand { Code = city });
        // The full list is read by name for the checks below.
        var all = (await OkAsync(new GetAllBankAccountQuery { PageNo = -1 })).Result.Select(x => x.Name).ToList();
        // The renamed trade bank is still listed.
        Assert.Contains("Trade bank north", all);
        // The deleted city bank is gone from the list.
        Assert.DoesNotContain("City bank", all);

        var noCash = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateBankAccountCommand { Name = "No cash", DetailAccountGroupCode = BanksGroup, CurrencyTypeCode = 1,
            FloatingChequeSubsidiaryAccountCode = 1103, PayableChequeSubsidiaryAccountCode = 2101 }));
        // Without CashSubsidiaryAccountCode the create is refused by validation, and the message
        // holds the text asserted.
        Assert.Contains("معین نقدی بانک وارد نشده", noCash.Message);
    }

    /// <summary>
    /// Cash desks are open to all users or to listed ones, are read back with their account names,
    /// can be renamed and deleted, and are refused with no users at all.
    /// </summary>
    [Fact]
    public async Task Cash_desks_are_made_for_all_users_or_listed_ones_and_read_back()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        // Main desk is open to all users, through CashDeskAsync.
        var main = await CashDeskAsync("Main desk");
        // Shop desk leaves IsAllUserCredit out and names user 1, the admin, instead.
        var shop = await OkAsync(new CreateCashDeskCommand { Name = "Shop desk", DetailAccountGroupCode = BanksGroup, CurrencyTypeCode = 1,
            CashSubsidiaryAccountCode = 1101, ChequeSubsidiaryAccountCode = 1102, Users = new[] { 1 }, IsActive = true });

        // Reads back the desk that lists its users.
        var read = await OkAsync(new GetCashDeskQuery { Code = shop });
        // The desk's own name comes back.
        Assert.Equal("Shop desk", read.Name);
        // The cheque subsidiary's name is that of 1102.
        Assert.Equal("Cheques in hand", read.ChequeSubsidiaryAccountName);

        // Renames Main desk and keeps it open to all users.
        await OkAsync(new UpdateCashDeskCommand { Code = main, Name = "Main desk 2", CashSubsidiaryAccountCode = 1101, ChequeSubsidiaryAccountCode = 1102, IsAllUserCredit = true, Users = Array.Empty<int>(), IsActive = true });
        // The search on "Main" matches the renamed desk by part of its name.
        var items = await OkAsync(new GetCashDeskItemsQuery { Search = "Main" });
        // Only the renamed desk is found.
        Assert.Equal(new[] { main }, items.Result.Select(x => x.Code));
        // With UserCode 1 and IsAdmin true the query finds a usable desk, and at least two now
        // stand.
        Assert.True(await OkAsync(new IsValidCashDeskExistsQuery { UserCode = 1, IsAdmin = true }));
        // A desk kept without a detail account of its own is renamed all the same.
        await _program.ExecuteAsync("UPDATE Khz_Sandogh SET HesabNo = NULL WHERE Code = @Code", new { Code = shop });
        // The rename still goes through after the SQL above cleared HesabNo.
        await OkAsync(new UpdateCashDeskCommand { Code = shop, Name = "Shop desk 2", CashSubsidiaryAccountCode = 1101, ChequeSubsidiaryAccountCode = 1102, Users = new[] { 1 }, IsActive = true });
        // The read after it shows the new name.
        Assert.Equal("Shop desk 2", (await OkAsync(new GetCashDeskQuery { Code = shop })).Name);

        // Deletes Main desk by its code.
        await OkAsync(new DeleteCashDeskCommand { Code = main });
        // The full list is read by code for the checks below.
        var all = (await OkAsync(new GetAllCashDeskQuery { PageNo = -1 })).Result.Select(x => x.Code).ToList();
        // Shop desk is still listed.
        Assert.Contains(shop, all);
        // The deleted Main desk is gone.
        Assert.DoesNotContain(main, all);

        // Neither all users nor any user named.
        var noUsers = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCashDeskCommand { Name = "Nobody's", DetailAccountGroupCode = BanksGroup, CurrencyTypeCode = 1,
            CashSubsidiaryAccountCode = 1101, ChequeSubsidiaryAccountCode = 1102, Users = Array.Empty<int>() }));
        // IsAllUserCredit left false together with an empty Users array is what the validator
        // refuses.
        Assert.Contains("کاربران مجاز صندوق وارد نشده اند", noUsers.Message);
    }

    /// <summary>
    /// Capitalists are made for correspondents with allowed users, read with their active users,
    /// renamed, searched and deleted.
    /// </summary>
    [Fact]
    public async Task Capitalists_are_made_for_correspondents_read_and_listed()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        // The type is created with SendAsync and its Data taken directly, without the Error check
        // OkAsync makes.
        var type = (await _program.SendAsync(new CreateCapitalistTypeCommand { Name = "Advances" })).Data;
        // Ali and Sara are suppliers, each with a detail account of their own in the people group.
        var ali = await CorrespondentAsync("Ali");
        var sara = await CorrespondentAsync("Sara");

        // A second user tied to Ali's correspondent, so that a capitalist can list an active user;
        // the create answers with the user's code.
        var cashier = await OkAsync(new CreateUserCommand { Name = "cashier", Password = "1", CorrespondentCode = ali, IsActive = true });

        // Ali's capitalist lists only user 1.
        var first = await OkAsync(new CreateCapitalistCommand { Name = "Ali's float", CorrespondentCode = ali, TypeCode = type, SubsidiaryAccountCode = 1101, Users = new[] { 1 }, IsActive = true });
        // Sara's capitalist lists user 1 and the cashier.
        var second = await OkAsync(new CreateCapitalistCommand { Name = "Sara's float", CorrespondentCode = sara, TypeCode = type, SubsidiaryAccountCode = 1101, Users = new[] { 1, cashier }, IsActive = true });
        // Capitalist codes run in sequence: Sara's, made next, is one above Ali's.
        Assert.Equal(first + 1, second);

        // Reads back Sara's capitalist.
        var read = await OkAsync(new GetCapitalistQuery { Code = second });
        // Its name comes back as made.
        Assert.Equal("Sara's float", read.Name);
        // The users listed are the active ones: the signed-in administrator's row is not (State 3).
        Assert.Equal(cashier, Assert.Single(read.Users).Code);

        // Renames Ali's capitalist, giving the rest of its fields again.
        await OkAsync(new UpdateCapitalistCommand { Code = first, Name = "Ali's advance", CorrespondentCode = ali, TypeCode = type, SubsidiaryAccountCode = 1101, Users = new[] { 1 }, IsActive = true });
        // The full list is read for the check below.
        var all = await OkAsync(new GetAllCapitalistQuery { PageNo = -1 });
        // Only capitalists from Ali's code upward are compared, which leaves out those other tests
        // made earlier, and the names are sorted first.
        Assert.Equal(new[] { "Ali's advance", "Sara's float" }, all.Result.Where(x => x.Code >= first).Select(x => x.Name).OrderBy(x => x));
        // The search matches "advance" in the renamed capitalist's name.
        var items = await OkAsync(new GetCapitalistItemsQuery { Search = "advance" });
        // Only Ali's renamed capitalist is found.
        Assert.Equal(new[] { first }, items.Result.Select(x => x.Code));

        // Deletes Sara's capitalist by its code.
        await OkAsync(new DeleteCapitalistCommand { Code = second });
        // With neither all users nor any user listed, the validator refuses the capitalist.
        var noUsers = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCapitalistCommand { Name = "Nobody's", CorrespondentCode = ali, TypeCode = type, SubsidiaryAccountCode = 1101, Users = Array.Empty<int>() }));
        // The refusal's message holds the text asserted.
        Assert.Contains("کاربران مجاز وارد نشده است", noUsers.Message);
    }

    /// <summary>
    /// Shop receipts and payments become treasury documents whose correspondent sides post to their
    /// cash flow's subsidiary and which issue no accounting document.
    /// </summary>
    [Fact]
    public async Task Shop_receipts_and_payments_are_treasury_documents_on_their_cash_flows_accounts()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var desk = await CashDeskAsync("Shop till");
        var bank = await BankAsync("Shop bank");
        var ali = await CorrespondentAsync("Ali shopper");
        // Both cash flows post to 2102, the account the correspondent's side of each line is
        // expected to carry.
        var sales = await OkAsync(new CreateCashFlowCommand { Name = "Shop sales", SubsidiaryAccountCode = 2102, IsActive = true, Type = CostIncomeCommandType.Income });
        var buys = await OkAsync(new CreateCashFlowCommand { Name = "Shop buys", SubsidiaryAccountCode = 2102, IsActive = true, Type = CostIncomeCommandType.Cost });
        // A day inside the fiscal year the sign-in put in.
        var day = new DateTime(2024, 6, 1);

        // One receipt of two lines on the sales cash flow, both from Ali: cash into the desk, and
        // a bank line with a tracking code. It answers the treasury document's serial.
        var receipt = await OkAsync(new CreateShopReceiptCommand
        {
            Summary = "Till", Date = day, SubSystem = ShopSystemType.Meldevik, Items = new[]
            {
                new ShopReceiptItemParamDto { Amount = 1000, CashFlowCode = sales, Cash = new() { FromCorrespondentCode = ali, ToCashDeskCode = desk } },
                new ShopReceiptItemParamDto { Amount = 2500, CashFlowCode = sales, Bank = new() { FromCorrespondentCode = ali, ToBankAccountCode = bank }, TrackingCode = "TR-9" },
            }
        });
        // One payment line of 300 from the desk to Ali on the buys cash flow.
        var payment = await OkAsync(new CreateShopPaymentCommand
        {
            Summary = "Supplier", Date = day, SubSystem = ShopSystemType.Meldevik, Items = new[]
            {
                new ShopPaymentItemParamDto { Amount = 300, CashFlowCode = buys, Cash = new() { FromCashDeskCode = desk, ToCorrespondentCode = ali } },
            }
        });
        // The receipt and the payment are two documents with different serials.
        Assert.NotEqual(receipt, payment);

        // Each line reads back as its two sides: the payer on the cash flow's account, the payee.
        var read = await OkAsync(new GetTreasuryDocumentQuery { Serial = receipt });
        // Each line's desk or bank side keeps that line's amount: 1000 on the desk.
        Assert.Equal(1000, read.Items.Single(x => x.CashDeskCode == desk).Amount);
        // The bank side keeps 2500.
        Assert.Equal(2500, read.Items.Single(x => x.BankAccountCode == bank).Amount);
        // Each side with Ali on it carries 2102 from the cash flow.
        Assert.All(read.Items.Where(x => x.CorrespondentCode == ali), x => Assert.Equal(2102, x.SubsidiaryAccountCode));
        // A shop receipt leaves AccDocumentNumber null, so no accounting document was issued for
        // it.
        Assert.Null(read.AccDocumentNumber);
        // Reading the payment back the same way.
        var paid = await OkAsync(new GetTreasuryDocumentQuery { Serial = payment });
        // The payment's desk side holds its 300.
        Assert.Equal(300, paid.Items.Single(x => x.CashDeskCode == desk).Amount);

        // The full document list is read by serial for the checks below.
        var documents = (await OkAsync(new GetAllTreasuryDocumentQuery { PageNo = -1 })).Result.Select(x => x.Serial).ToList();
        // The receipt is listed.
        Assert.Contains(receipt, documents);
        // The payment is listed too.
        Assert.Contains(payment, documents);

        // The validator: a date outside the fiscal year.
        var late = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateShopPaymentCommand
        {
            Summary = "Late", Date = new DateTime(2026, 1, 1), SubSystem = ShopSystemType.Meldevik,
            Items = new[] { new ShopPaymentItemParamDto { Amount = 1, CashFlowCode = buys, Cash = new() { FromCashDeskCode = desk, ToCorrespondentCode = ali } } }
        }));
        // Only that a message is given is checked, not its text.
        Assert.NotEmpty(late.Message);
    }

    /// <summary>
    /// Card terminals belong to a bank account; payments through them are logged; and wallets need
    /// a bank account in a wallet currency and read their balance from the provider.
    /// </summary>
    [Fact]
    public async Task Card_terminals_and_wallets_of_a_bank_account_a_payment_logged_and_a_wallet_with_no_balance()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        // This bank is in currency 1, which matters for the first wallet below.
        var bank = await BankAsync("Terminal bank");
        // Two terminals on one bank account, told apart by TerminalId, which LogPosCommand matches
        // later.
        var front = await OkAsync(new CreatePosCommand { Name = "Front till", BankAccountCode = bank, Type = PosType.SamanTcp, TerminalId = "T-100", IsActive = true });
        var back = await OkAsync(new CreatePosCommand { Name = "Back till", BankAccountCode = bank, Type = PosType.SamanTcp, TerminalId = "T-200", IsActive = true });
        // The full terminal list is read by code for the checks below.
        var terminals = (await OkAsync(new GetAllPosQuery { PageNo = -1 })).Result.Select(x => x.Code).ToList();
        // The front terminal is listed.
        Assert.Contains(front, terminals);
        // The back terminal is listed too.
        Assert.Contains(back, terminals);
        // bank + 500 is taken as a code no bank account holds, so validation refuses the terminal.
        var nowhere = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreatePosCommand { Name = "Ghost till", BankAccountCode = bank + 500, Type = PosType.SamanTcp, TerminalId = "T-300", IsActive = true }));
        Assert.Contains("حساب بانکی معتبر نمی باشد", nowhere.Message);

        // A terminal's own result is logged under it.
        Assert.True(await OkAsync(new LogPosCommand { TerminalID = "T-200", ResponseCode = "51", TraceNumber = "881" }));
        // Only T-200 was named, so the back terminal's log has one row.
        var logged = Assert.Single((await OkAsync(new GetAllPosLogQuery { Code = back, PageNo = -1 })).Result);
        // The trace number reads back as ReferenceNo.
        Assert.Equal("881", logged.ReferenceNo);
        // The error description holds the response code 51.
        Assert.Contains("51", logged.ErrorDescription);

        // A payment sent to the PC-POS service (its stand-in) is answered for the amount asked, and
        // logged under the terminal with the card and trace number; an amount the service refuses is
        // logged as not approved, with the reason the program gives for the service's code.
        var paid = await _program.SendAsync(new SendPosCommand { PosCode = (short)front, Price = 5000 });
        // This is sent through SendAsync, not OkAsync, so that Error can be checked with the
        // message shown; PosCode is a short, so the terminal's code is cast.
        Assert.False(paid.Error, paid.Message);
        // The reply carries response code 00 and the front terminal's ID.
        Assert.Equal(("00", "T-100"), (paid.Data.ResponseCode, paid.Data.TerminalID));
        // RRN must be twelve digits.
        Assert.Matches("^[0-9]{12}$", paid.Data.RRN);
        // The masked card shows six digits, six stars and four digits.
        Assert.Matches(@"^[0-9]{6}\*{6}[0-9]{4}$", paid.Data.CardMaskNumber);
        // Asking for a price of 0.
        var zero = await _program.SendAsync(new SendPosCommand { PosCode = (short)front, Price = 0 });
        // It comes back with Error set.
        Assert.True(zero.Error);
        // Ordered by log code, the accepted payment's row comes before the refused one.
        var log = (await OkAsync(new GetAllPosLogQuery { Code = front, PageNo = -1 })).Result.OrderBy(x => x.Code).ToList();
        // The first row is approved for 5000 with the card mask and trace number the reply gave.
        // The second is not approved, keeps amount 0 and has no card or trace.
        Assert.Equal([("OK", 5000L, paid.Data.CardMaskNumber, paid.Data.TraceNumber, "T-100"), ("No", 0L, null, null, "T-100")],
            log.Select(x => (x.Approve, x.Amount, x.PAN, x.ReferenceNo, x.TerminalId)));
        // The refused row's description is the text asserted, given for the service's code.
        Assert.Equal("عملیات ناموفق : مبلغ نامعتبر", log[1].ErrorDescription);

        // A wallet's bank account keeps its money in a wallet currency (a code from 9999 up, which
        // no command of the program gives out, so the row goes in by SQL).
        var rials = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateWalletCommand { Name = "Rial wallet", BankAccountCode = bank, Type = 101 }));
        // Terminal bank is in currency 1, not a wallet currency, so the wallet is refused.
        Assert.Contains("نوع ارز حساب بانکی معتبر نمی باشد", rials.Message);
        // Code 10000 lies in the wallet range from 9999 up, which the bank account below is then
        // made in.
        await _program.ExecuteAsync("INSERT INTO HS_Arzha (Code, Name, IsBase_currency, DecimalCount) VALUES (10000, N'Wallet credit', 0, 0)");
        // A bank account in the wallet currency, for the wallet to sit on.
        var walletBank = await BankAsync("Wallet bank", currency: 10000);
        // Type 101 and a mobile number are sent with the wallet.
        var wallet = await OkAsync(new CreateWalletCommand { Name = "Shop wallet", BankAccountCode = walletBank, Type = 101, MobileNo = "09120000000" });
        // Reading the wallet back gives its name.
        Assert.Equal("Shop wallet", (await OkAsync(new GetWalletQuery { Code = wallet })).Name);
        // The wallet is in the full wallet list.
        Assert.Contains(wallet, (await OkAsync(new GetAllWalletQuery { PageNo = -1 })).Result.Select(x => x.Code));
        // Wallets stay out of the terminals to choose from.
        var choices = (await OkAsync(new GetPosItemsQuery())).Result.Select(x => x.Code).ToList();
        // The front terminal's code is among the choices.
        Assert.Contains(front, choices);
        // The wallet's code is not.
        Assert.DoesNotContain(wallet, choices);
        // The wallet provider (the maker's cloud at Configuration:ApiAddress, its stand-in) answers
        // unpaid: no balance. Disconnecting the wallet clears its key, and the portal no longer knows
        // its session.
        Assert.Equal(0, await OkAsync(new GetWalletBalanceQuery { WalletKey = "portal-7|1" }));
        // Setting a key answers true.
        Assert.True(await OkAsync(new UpdateWalletKeyCommand { Code = wallet, Key = "portal-7:shop" }));
        // Disconnecting answers true as well.
        Assert.True(await OkAsync(new DisconnectWalletCommand { Code = wallet }));
        // After the disconnect the wallet's Key reads back null.
        Assert.Null((await OkAsync(new GetWalletQuery { Code = wallet })).Key);
        // The balance query now throws an HttpRequestException out of SendAsync.
        var gone = await Assert.ThrowsAsync<System.Net.Http.HttpRequestException>(() => _program.SendAsync(new GetWalletBalanceQuery { WalletKey = "portal-7|1" }));
        // Its message names the key's portal part.
        Assert.Contains("portal-7", gone.Message);

        // A wallet with no BankAccountCode is sent.
        var noBank = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateWalletCommand { Name = "Loose wallet", Type = 101 }));
        // It is refused by validation, with the text asserted.
        Assert.Contains("کد حساب بانکی کیف پول وارد نشده است", noBank.Message);
    }

    /// <summary>
    /// Editing a payment to add a cheque line keeps the old line under its code and takes the
    /// cheque's sheet from its book.
    /// </summary>
    [Fact]
    public async Task A_payment_edited_with_a_new_cheque_line_issues_the_cheque_from_its_book()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var desk = await CashDeskAsync("Payments till");
        var bank = await BankAsync("Cheque bank");
        var ali = await CorrespondentAsync("Ali payee");
        var buys = await OkAsync(new CreateCashFlowCommand { Name = "Till payments", SubsidiaryAccountCode = 2102, IsActive = true, Type = CostIncomeCommandType.Cost });
        // A book of ten sheets, 700 to 709, on the cheque bank; the edit below issues sheet 701.
        var book = await OkAsync(new CreateChequeBookCommand { Name = "Book P", BankCode = bank, PrintForm = "1", FromNumber = 700, ToNumber = 709 });
        var day = new DateTime(2024, 7, 1);
        // A payment of the shop issues no accounting voucher, and neither does its edit.
        var serial = await OkAsync(new CreateShopPaymentCommand
        {
            Summary = "Supplier", Date = day, SubSystem = ShopSystemType.Meldevik,
            Items = new[] { new ShopPaymentItemParamDto { Amount = 300, CashFlowCode = buys, Cash = new() { FromCashDeskCode = desk, ToCorrespondentCode = ali } } }
        });
        // The shop payment has one line, read back in the payment's edit form, whose Code lets the
        // update keep it.
        var cashLine = (await OkAsync(new GetPaymentQuery { Serial = serial })).Items.Single();

        // The update sends the whole list of lines: the cash line by its Code, unchanged, and a
        // new line with no Code, a cheque of 900 from the book numbered 701.
        await OkAsync(new UpdatePaymentCommand
        {
            Serial = serial, Summary = "Supplier", Date = day, Items = new[]
            {
                new PaymentItemCommandDto { Code = cashLine.Code, Amount = 300, Cash = new() { FromCashDeskCode = desk, ToCorrespondentCode = ali, ToSubsidiaryAccountCode = 2102 } },
                new PaymentItemCommandDto { Amount = 900, ChequeOut = new() { FromChequeBookCode = book, ToCorrespondentCode = ali, ToSubsidiaryAccountCode = 2102, Number = "701", Date = day.AddDays(20), Type = ChequeType.Normal } },
            }
        });

        // The kept line keeps its code; the cheque's two sides carry the cheque issued on the bank account.
        var read = (await OkAsync(new GetTreasuryDocumentQuery { Serial = serial })).Items.ToList();
        // The kept line is still there under its old code with its 300.
        Assert.Equal(300, read.Single(x => x.Code == cashLine.Code).Amount);
        // The cheque's lines are found by the number 701.
        var cheque = read.Where(x => x.ChequeNumber == "701").ToList();
        // The cheque shows as two sides.
        Assert.Equal(2, cheque.Count);
        // Each side carries the 900.
        Assert.All(cheque, x => Assert.Equal(900, x.Amount));
        // The bank side posts to 2101, the payable cheques subsidiary that BankAsync sets.
        Assert.Equal(2101, cheque.Single(x => x.BankAccountCode == bank).SubsidiaryAccountCode);
        // Its sheet of the book is used; the others are not.
        var sheets = (await OkAsync(new GetAllChequeBookSheetQuery { ChequeBookCode = book })).Result.ToDictionary(x => x.Number, x => x.State);
        // Sheet 701 has left State 0.
        Assert.NotEqual(0, sheets[701]);
        // Sheet 702, not used, is still 0.
        Assert.Equal(0, sheets[702]);
    }

    /// <summary>
    /// Editing a receipt to add a received cheque puts the cheque in the desk and in the list of
    /// cheques in, from where a deposit is checked.
    /// </summary>
    [Fact]
    public async Task A_receipt_edited_with_a_cheque_line_puts_the_cheque_in_the_cash_desk_and_its_list()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var desk = await CashDeskAsync("Cheque desk");
        var bank = await BankAsync("Deposit bank");
        var sara = await CorrespondentAsync("Sara payer");
        var sales = await OkAsync(new CreateCashFlowCommand { Name = "Desk sales", SubsidiaryAccountCode = 2102, IsActive = true, Type = CostIncomeCommandType.Income });
        var day = new DateTime(2024, 8, 1);
        // A shop receipt of one cash line of 700 from Sara into the desk.
        var serial = await OkAsync(new CreateShopReceiptCommand
        {
            Summary = "Desk", Date = day, SubSystem = ShopSystemType.Meldevik,
            Items = new[] { new ShopReceiptItemParamDto { Amount = 700, CashFlowCode = sales, Cash = new() { FromCorrespondentCode = sara, ToCashDeskCode = desk } } }
        });
        // The cash line is picked as Sara's side with no LinkCode.
        var cashLine = (await OkAsync(new GetTreasuryDocumentQuery { Serial = serial })).Items.Single(x => x.CorrespondentCode == sara && x.LinkCode == null);

        // Edits the receipt to its cash line, kept by Code, plus a new cheque of 4000 received
        // into the desk.
        await OkAsync(new UpdateReceiptCommand
        {
            Serial = serial, Summary = "Desk", Date = day, Items = new[]
            {
                new ReceiptItemCommandDto { Code = cashLine.Code, Amount = 700, Cash = new() { ToCashDeskCode = desk, FromCorrespondentCode = sara, FromSubsidiaryAccountCode = 2102 } },
                new ReceiptItemCommandDto { Amount = 4000, ChequeIn = new() { ToCashDeskCode = desk, FromCorrespondentCode = sara, FromSubsidiaryAccountCode = 2102, Number = "66601", Date = day.AddDays(40), BankName = "City", Type = ChequeType.Normal } },
            }
        });

        // Reads the receipt back in its edit form.
        var receipt = await OkAsync(new GetReceiptQuery { Serial = serial });
        // The cheque line carries its number.
        Assert.Equal("66601", receipt.Items.Single(x => x.ChequeIn != null).ChequeIn.Number);
        // The cash line is still on the desk.
        Assert.Equal(desk, receipt.Items.Single(x => x.Cash != null).Cash.ToCashDeskCode);

        // The received cheque is found in the list of cheques in by its number.
        var received = (await OkAsync(new GetAllChequeQuery { IsChequeIn = true, PageNo = -1 })).Result.Single(x => x.ChequeNumber == "66601");
        // It carries the amount 4000.
        Assert.Equal(4000, received.ChequeAmount);
        // It carries Sara as drawer.
        Assert.Equal(sara, received.CorrespondentCode);
        // It carries the serial of the receipt it came in on.
        Assert.Equal(serial, received.DocumentSerial);

        // Depositing to the bank is checked against the cheques in hand first.
        var unknown = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DepositeChequeToBankCommand { ChequeCodes = new[] { received.ChequeCode + 100 }, BankAccountCode = bank, Date = day.AddDays(1), Summary = "Deposit" }));
        // received.ChequeCode + 100 is taken as no cheque in hand, so the deposit is refused with
        // that code in the message.
        Assert.Contains(string.Format("کد چک دریافتی {0} اشتباه است", received.ChequeCode + 100), unknown.Message);
    }

    /// <summary>
    /// Capital documents of a capitalist can be made, read, listed by serial range and deleted, and
    /// are refused without a summary.
    /// </summary>
    [Fact]
    public async Task Capital_documents_of_a_capitalist_are_made_read_listed_and_deleted()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var type = (await _program.SendAsync(new CreateCapitalistTypeCommand { Name = "Expense floats" })).Data;
        var reza = await CorrespondentAsync("Reza");
        // The capitalist is made on subsidiary 1101 for Reza, with user 1 allowed.
        var capitalist = await OkAsync(new CreateCapitalistCommand { Name = "Reza's float", CorrespondentCode = reza, TypeCode = type, SubsidiaryAccountCode = 1101, Users = new[] { 1 }, IsActive = true });
        var day = new DateTime(2024, 9, 1);

        // Two lines, 120 and 80; the create answers the document's serial.
        var first = await OkAsync(new CreateCapitalDocumentCommand { CapitalistCode = capitalist, Summary = "Taxis", Date = day, Items = new[]
        {
            new CapitalDocumentItemParamDto { Summary = "Taxi 1", Amount = 120, TrackingDate = day },
            new CapitalDocumentItemParamDto { Summary = "Taxi 2", Amount = 80, TrackingDate = day },
        } });
        // A second document of one line of 50, for the same capitalist.
        var second = await OkAsync(new CreateCapitalDocumentCommand { CapitalistCode = capitalist, Summary = "Lunch", Date = day, Items = new[]
        {
            new CapitalDocumentItemParamDto { Summary = "Lunch", Amount = 50, TrackingDate = day },
        } });

        // Reads back the first document.
        var read = await OkAsync(new GetCapitalDocumentQuery { Serial = first });
        // Its items come back, sorted here: 80 then 120.
        Assert.Equal(new decimal[] { 80, 120 }, read.Items.Select(x => x.Amount).OrderBy(x => x));
        // (Listed by serial: the list's capitalist condition names a column both of its sources hold.)
        var listed = (await OkAsync(new GetAllCapitalDocumentQuery { FromSerial = first, ToSerial = second, PageNo = -1 })).Result.ToList();
        // The range from the first serial to the second holds these two documents.
        Assert.Equal(new[] { first, second }, listed.Select(x => x.Serial).OrderBy(x => x));
        // Both belong to this capitalist.
        Assert.All(listed, x => Assert.Equal(capitalist, x.CapitalistCode));

        // Deletes the second document by its serial.
        await OkAsync(new DeleteCapitalDocumentCommand { Serials = new[] { second } });
        // The range then holds only the first.
        Assert.Equal(new[] { first }, (await OkAsync(new GetAllCapitalDocumentQuery { FromSerial = first, ToSerial = second, PageNo = -1 })).Result.Select(x => x.Serial));
        // Reading the deleted serial gives null Data instead of throwing.
        Assert.Null((await _program.SendAsync(new GetCapitalDocumentQuery { Serial = second })).Data);

        var noSummary = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCapitalDocumentCommand { CapitalistCode = capitalist, Summary = "", Date = day,
            Items = new[] { new CapitalDocumentItemParamDto { Summary = "x", Amount = 1, TrackingDate = day } } }));
        // An empty Summary is refused by validation; only that a message is given is checked.
        Assert.NotEmpty(noSummary.Message);
    }

    /// <summary>
    /// A transfer whose source desk or destination bank does not stand is refused, and no request
    /// row is written.
    /// </summary>
    [Fact]
    public async Task Fund_transfers_from_or_to_a_desk_or_bank_that_does_not_stand_are_refused_and_leave_no_request()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var desk = await CashDeskAsync("Transfer desk");
        var bank = await BankAsync("Transfer bank");

        var fromNowhere = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateFundTransferRequestCommand
            { DateLocal = "1403/05/01", Summary = "Float", Amount = 100, FromCashDeskCode = desk + 500, ToBankAccountCode = bank }));
        // desk + 500 is taken as no desk, so the transfer is refused for its source.
        Assert.Contains("صندوق مبدا وجود ندارد", fromNowhere.Message);
        // bank + 500 as the destination is refused the same way.
        var toNowhere = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateFundTransferRequestCommand
            { DateLocal = "1403/05/01", Summary = "Float", Amount = 100, FromCashDeskCode = desk, ToBankAccountCode = bank + 500 }));
        // The message holds the text asserted for the destination.
        Assert.Contains("حساب بانکی مقصد وجود ندارد", toNowhere.Message);

        // This is read straight from the table: no transfer request row is there.
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM Trs_DarkhastEnteghal"));
    }

    /// <summary>
    /// A confirmed treasury document cannot be deleted until its confirmation is taken back.
    /// </summary>
    [Fact]
    public async Task A_confirmed_treasury_document_is_not_deleted_until_its_confirmation_is_taken_back()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var desk = await CashDeskAsync("Confirm desk");
        var ali = await CorrespondentAsync("Ali confirm");
        var sales = await OkAsync(new CreateCashFlowCommand { Name = "Confirm sales", SubsidiaryAccountCode = 2102, IsActive = true, Type = CostIncomeCommandType.Income });
        // A shop receipt of one line of 10, to confirm.
        var serial = await OkAsync(new CreateShopReceiptCommand
        {
            Summary = "To confirm", Date = new DateTime(2024, 10, 1), SubSystem = ShopSystemType.Meldevik,
            Items = new[] { new ShopReceiptItemParamDto { Amount = 10, CashFlowCode = sales, Cash = new() { FromCorrespondentCode = ali, ToCashDeskCode = desk } } }
        });

        // Confirms the document by its serial.
        await OkAsync(new ChangeTrsDocumentStateCommand { Serials = new[] { serial }, IsConfirmed = true });
        // The document then reads back as IsConfirmed.
        Assert.True((await OkAsync(new GetTreasuryDocumentQuery { Serial = serial })).IsConfirmed);
        // Deleting the confirmed document is refused.
        var confirmed = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteTrsDocumentCommand { Serials = new[] { serial }, FiscalYear = 1403 }));
        // The refusal's message holds the document's serial.
        Assert.Contains(serial.ToString(), confirmed.Message);

        // Takes the confirmation back.
        await OkAsync(new ChangeTrsDocumentStateCommand { Serials = new[] { serial }, IsConfirmed = false });
        // The delete now goes through.
        await OkAsync(new DeleteTrsDocumentCommand { Serials = new[] { serial }, FiscalYear = 1403 });
        // The serial is gone from the full document list.
        Assert.DoesNotContain(serial, (await OkAsync(new GetAllTreasuryDocumentQuery { PageNo = -1 })).Result.Select(x => x.Serial));
    }

    /// <summary>The accounting document a treasury document issued, as (subsidiary, debit, credit) lines in order.</summary>
    private async Task<List<(long, decimal, decimal)>> AccLinesAsync(long serial)
    {
        // The treasury document keeps the number of the accounting document it issued.
        var number = (await OkAsync(new GetTreasuryDocumentQuery { Serial = serial })).AccDocumentNumber;
        // A null number would mean none was issued, which fails here.
        Assert.NotNull(number);
        // The number is looked up in fiscal year code 1403.
        var document = await OkAsync(new GetDocumentQuery { Number = number.Value, FiscalYear = 1403 });
        // Documents issued from treasury are expected to stay in the Temp state.
        Assert.Equal(DocumentState.Temp, document.State);
        // Order sorts the tuples by subsidiary, then debit, then credit, so lines compare the same
        // in whatever order they were written. For example, (1101, 0, 400) comes before (1101, 0,
        // 500), and both come before any 2101 line.
        return document.Items!.Select(x => (x.SubsidiaryAccountCode!.Value, x.Debit, x.Credit)).Order().ToList();
    }

    /// <summary>
    /// Receipts and payments with cash, bank and cheque lines each issue an accounting document,
    /// read back in their edit forms, and post in currency with a commission.
    /// </summary>
    [Fact]
    public async Task Receipts_and_payments_with_cash_bank_and_cheque_lines_issue_their_accounting_documents()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var desk = await CashDeskAsync("Ledger desk");
        var bank = await BankAsync("Ledger bank");
        var sara = await CorrespondentAsync("Sara ledger");
        // A book of sheets 800 to 809 on the ledger bank; cheque 801 is issued from it below.
        var book = await OkAsync(new CreateChequeBookCommand { Name = "Book L", BankCode = bank, PrintForm = "1", FromNumber = 800, ToNumber = 809 });
        var day = new DateTime(2024, 11, 1);

        // Three lines from Sara against 2102: 1000 cash, 2000 by bank and a cheque of 3000.
        var receipt = await OkAsync(new CreateReceiptCommand { Summary = "Sara pays", Date = day, Items = new[]
        {
            new ReceiptItemCommandDto { Amount = 1000, Cash = new() { ToCashDeskCode = desk, FromCorrespondentCode = sara, FromSubsidiaryAccountCode = 2102 } },
            new ReceiptItemCommandDto { Amount = 2000, Bank = new() { ToBankAccountCode = bank, FromCorrespondentCode = sara, FromSubsidiaryAccountCode = 2102 }, TrackingCode = "TR-1" },
            new ReceiptItemCommandDto { Amount = 3000, ChequeIn = new() { ToCashDeskCode = desk, FromCorrespondentCode = sara, FromSubsidiaryAccountCode = 2102, Number = "5501", Date = day.AddDays(30), BankName = "City", Type = ChequeType.Normal } },
        } });
        // Three lines paid to Sara against 2102: 400 cash, 500 by bank and a cheque of 600.
        var payment = await OkAsync(new CreatePaymentCommand { Summary = "Sara is paid", Date = day, Items = new[]
        {
            new PaymentItemCommandDto { Amount = 400, Cash = new() { FromCashDeskCode = desk, ToCorrespondentCode = sara, ToSubsidiaryAccountCode = 2102 } },
            new PaymentItemCommandDto { Amount = 500, Bank = new() { FromBankAccountCode = bank, ToCorrespondentCode = sara, ToSubsidiaryAccountCode = 2102, TrackingCode = "TR-2" } },
            new PaymentItemCommandDto { Amount = 600, ChequeOut = new() { FromChequeBookCode = book, ToCorrespondentCode = sara, ToSubsidiaryAccountCode = 2102, Number = "801", Date = day.AddDays(10), Type = ChequeType.Normal } },
        } });

        // Cash and bank on the cash account, the cheque on the cheques in hand, against the payer.
        Assert.Equal(new[] { (1101L, 1000m, 0m), (1101L, 2000m, 0m), (1102L, 3000m, 0m), (2102L, 0m, 1000m), (2102L, 0m, 2000m), (2102L, 0m, 3000m) }, await AccLinesAsync(receipt));
        // The payee against cash, bank and the payable cheques.
        Assert.Equal(new[] { (1101L, 0m, 400m), (1101L, 0m, 500m), (2101L, 0m, 600m), (2102L, 400m, 0m), (2102L, 500m, 0m), (2102L, 600m, 0m) }, await AccLinesAsync(payment));
        // Each took the next number of the fiscal year.
        Assert.Equal((await OkAsync(new GetTreasuryDocumentQuery { Serial = receipt })).AccDocumentNumber + 1, (await OkAsync(new GetTreasuryDocumentQuery { Serial = payment })).AccDocumentNumber);

        // Both read back whole in their edit forms: one part a line, on the desk, bank or cheque book it was made on.
        var received = (await OkAsync(new GetReceiptQuery { Serial = receipt })).Items.ToList();
        // The receipt's edit form gives its lines back in the order they were made: 1000, 2000,
        // 3000.
        Assert.Equal(new[] { 1000m, 2000m, 3000m }, received.Select(x => x.Amount));
        // The cash line is back on the desk, from Sara, on 2102.
        Assert.Equal((desk, sara, 2102L), (received[0].Cash.ToCashDeskCode, received[0].Cash.FromCorrespondentCode, received[0].Cash.FromSubsidiaryAccountCode));
        // The bank line is back on the bank, from Sara.
        Assert.Equal((bank, sara), (received[1].Bank.ToBankAccountCode, received[1].Bank.FromCorrespondentCode));
        // The cheque line is back on the desk with its number.
        Assert.Equal((desk, "5501"), (received[2].ChequeIn.ToCashDeskCode, received[2].ChequeIn.Number));
        // Each line holds exactly one of Cash, Bank or ChequeIn: OfType drops the nulls, so Single
        // counts the parts set.
        Assert.All(received, x => Assert.Single(new object?[] { x.Cash, x.Bank, x.ChequeIn }.OfType<object>()));
        // Reads the payment back in its edit form.
        var paid = (await OkAsync(new GetPaymentQuery { Serial = payment })).Items.ToList();
        // Its lines come back as 400, 500, 600.
        Assert.Equal(new[] { 400m, 500m, 600m }, paid.Select(x => x.Amount));
        // The cash line is on the desk, paid to Sara, on 2102.
        Assert.Equal((desk, sara, 2102L), (paid[0].Cash.FromCashDeskCode, paid[0].Cash.ToCorrespondentCode, paid[0].Cash.ToSubsidiaryAccountCode));
        // The bank line is on the bank, paid to Sara.
        Assert.Equal((bank, sara), (paid[1].Bank.FromBankAccountCode, paid[1].Bank.ToCorrespondentCode));
        // The cheque line is on its book, with its number, paid to Sara.
        Assert.Equal((book, "801", sara), (paid[2].ChequeOut.FromChequeBookCode, paid[2].ChequeOut.Number, paid[2].ChequeOut.ToCorrespondentCode));
        // The same one-part check as for the receipt, with ChequeOut in place of ChequeIn.
        Assert.All(paid, x => Assert.Single(new object?[] { x.Cash, x.Bank, x.ChequeOut }.OfType<object>()));
        // The document list names each operation's sides in the order money moves: desk and bank to the payee.
        var listed = (await OkAsync(new GetAllTreasuryDocumentQuery { PageNo = -1 })).Result.Where(x => x.Serial == payment).OrderBy(x => x.Amount).ToList();
        // Sorted by amount, 400, 500, 600: only the cash line is from the desk.
        Assert.Equal(new long?[] { desk, null, null }, listed.Select(x => x.FromCashDeskCode));
        // The bank line and the cheque line are both from the bank, the cheque because its book
        // belongs to that bank.
        Assert.Equal(new long?[] { null, bank, bank }, listed.Select(x => x.FromBankCode));
        // Each row's To names Sara as CorrespondentAsync made her, with an empty last name.
        Assert.All(listed, x => Assert.Equal("Sara ledger", x.To));

        // Paid from a dollar bank at rate 2 with a commission of 5: each line's dollar columns follow its rial ones.
        var dollar = await OkAsync(new CreateCurrencyTypeCommand { Name = "Ledger dollar", DecimalCount = 2 });
        // The key value Karmozd_MoeinHazineh under LinkHesab is set to 1104, the subsidiary the
        // commission line posts to in the rows checked below.
        await OkAsync(new SetKeyValueCommand { Key = "LinkHesab", Section = "Karmozd_MoeinHazineh", Value = "1104" });
        // The bank account is made in the new currency.
        var dollarBank = await BankAsync("Dollar bank", currency: dollar);
        // One bank line of 100 at rate 2 with a commission of 5, paid to Sara.
        var inDollars = await OkAsync(new CreatePaymentCommand { Summary = "Sara is paid in dollars", Date = day, Items = new[]
            { new PaymentItemCommandDto { Amount = 100, CurrencyTypeCode = dollar, CurrencyRate = 2, Bank = new() { FromBankAccountCode = dollarBank, ToCorrespondentCode = sara, ToSubsidiaryAccountCode = 2102, Commission = 5 } } } });
        // The number of the accounting document the payment issued.
        var number = (await OkAsync(new GetTreasuryDocumentQuery { Serial = inDollars })).AccDocumentNumber;
        // Read straight from TblDetail by document number and fiscal year, ordered by subsidiary;
        // Badahkar and Bastankar are the rial columns, the other two the currency ones.
        var rows = await _program.QueryAsync<(long, decimal, decimal, decimal, decimal)>("SELECT Moain_No, Badahkar, Bastankar, DebitCurrency, CreditCurrency FROM TblDetail WHERE Sanad_No = @number AND SalMali = 1403 ORDER BY Moain_No", new { number });
        // Worked through: 100 at rate 2 debits the payee's 2102 with 200 rial and 100 in currency.
        // The commission 5 debits 1104 with 10 and 5. The bank's cash 1101 is credited the sum,
        // 210 and 105, so debits and credits balance.
        Assert.Equal(new[] { (1101L, 0m, 210m, 0m, 105m), (1104L, 10m, 0m, 5m, 0m), (2102L, 200m, 0m, 100m, 0m) }, rows);
    }


    /// <summary>
    /// Finds a received cheque's code by its number among all cheques in; Single fails the test if
    /// the number is missing or appears twice.
    /// </summary>
    private async Task<long> ChequeInCodeAsync(string number) =>
        (await OkAsync(new GetAllChequeQuery { IsChequeIn = true, PageNo = -1 })).Result.Single(x => x.ChequeNumber == number).ChequeCode;

    /// <summary>
    /// Received cheques go through deposit, cashing, bouncing back, return and spending, each
    /// issuing its own accounting document, and repeat or empty requests are refused.
    /// </summary>
    [Fact]
    public async Task Received_cheques_are_deposited_cashed_brought_back_returned_and_spent_each_with_its_accounting_document()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var desk = await CashDeskAsync("Cheque ops desk");
        var bank = await BankAsync("Cheque ops bank");
        var omid = await CorrespondentAsync("Omid drawer");
        var day = new DateTime(2024, 11, 10);
        // Three cheques in, numbered 7701 to 7703, with amounts of 100 times their position: 100,
        // 200 and 300.
        await OkAsync(new CreateReceiptCommand { Summary = "Omid's cheques", Date = day, Items = new[] { "7701", "7702", "7703" }.Select((n, i) =>
            new ReceiptItemCommandDto { Amount = 100 * (i + 1), ChequeIn = new() { ToCashDeskCode = desk, FromCorrespondentCode = omid, FromSubsidiaryAccountCode = 2102, Number = n, Date = day, BankName = "City", Type = ChequeType.Normal } }).ToArray() });
        // The three cheques' codes, looked up by number.
        var (first, second, third) = (await ChequeInCodeAsync("7701"), await ChequeInCodeAsync("7702"), await ChequeInCodeAsync("7703"));

        // Deposited: one document a cheque, from the cheques in hand to the bank's floating cheques.
        var deposited = (await OkAsync(new DepositeChequeToBankCommand { ChequeCodes = new[] { first, second }, BankAccountCode = bank, Date = day.AddDays(1), Summary = "Deposit" })).Split(',').Select(long.Parse).ToList();
        // The deposit answers a comma-separated list of serials, one per cheque in the order
        // given. So [0] is 7701's 100, moved from 1102 to 1103.
        Assert.Equal(new[] { (1102L, 0m, 100m), (1103L, 100m, 0m) }, await AccLinesAsync(deposited[0]));
        // [1] is 7702's 200, moved the same way.
        Assert.Equal(new[] { (1102L, 0m, 200m), (1103L, 200m, 0m) }, await AccLinesAsync(deposited[1]));

        // The first is cashed into the bank; the second comes back bounced to the desk and goes back to its drawer.
        var cashed = long.Parse(await OkAsync(new CashFloatingChequeCommand { ChequeCodes = new[] { first }, Date = day.AddDays(2), Summary = "Passed" }));
        // The 100 leaves floating cheques 1103 for the bank's cash 1101.
        Assert.Equal(new[] { (1101L, 100m, 0m), (1103L, 0m, 100m) }, await AccLinesAsync(cashed));
        // The second cheque is brought back bounced to the desk.
        var back = long.Parse(await OkAsync(new BackChequeToCashDeskCommand { ChequeCodes = new[] { second }, CashDeskCode = desk, IsBounced = true, Date = day.AddDays(2), Summary = "Bounced" }));
        // Its 200 goes from 1103 back to cheques in hand 1102.
        Assert.Equal(new[] { (1102L, 200m, 0m), (1103L, 0m, 200m) }, await AccLinesAsync(back));
        // The bounced cheque is returned to its drawer.
        var refunded = long.Parse(await OkAsync(new RefundChequeCommand { ChequeCodes = new[] { second }, SubsidiaryAccountCode = 2102, Date = day.AddDays(3), Summary = "Returned" }));
        // 1102 is credited and the drawer's 2102 debited with 200.
        Assert.Equal(new[] { (1102L, 0m, 200m), (2102L, 200m, 0m) }, await AccLinesAsync(refunded));

        // The third is spent on a supplier.
        var spent = long.Parse(await OkAsync(new ExpendChequeToCorrespondentCommand { ChequeCodes = new[] { third }, CorrespondentCode = omid, SubsidiaryAccountCode = 2102, Date = day.AddDays(3), Summary = "Spent" }));
        // Spent on a supplier, the 300 leaves 1102 and debits the supplier's 2102.
        Assert.Equal(new[] { (1102L, 0m, 300m), (2102L, 300m, 0m) }, await AccLinesAsync(spent));

        // A cheque already cashed is no longer at a desk; no cheque named at all is refused too.
        var again = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DepositeChequeToBankCommand { ChequeCodes = new[] { first }, BankAccountCode = bank, Date = day.AddDays(4), Summary = "Again" }));
        // 7701 was cashed and is no longer at a desk, so depositing it again is refused with its
        // code in the message.
        Assert.Contains(string.Format("چک با کد {0} نزد صندوق وجود ندارد", first), again.Message);
        // A deposit with no ChequeCodes at all.
        var none = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DepositeChequeToBankCommand { BankAccountCode = bank, Date = day.AddDays(4), Summary = "None" }));
        // It is refused too.
        Assert.Contains("کد چک دریافتی وارد نشده است", none.Message);
        // A refund with no cheque codes is refused with the same text.
        Assert.Contains("کد چک دریافتی وارد نشده است", (await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new RefundChequeCommand { SubsidiaryAccountCode = 2102, Date = day.AddDays(4), Summary = "None" }))).Message);
        // Spending with no cheque codes is refused with a shorter text.
        Assert.Contains("کد چک وارد نشده", (await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new ExpendChequeToCorrespondentCommand { CorrespondentCode = omid, SubsidiaryAccountCode = 2102, Date = day.AddDays(4), Summary = "None" }))).Message);
    }

    /// <summary>
    /// Paid cheques can be cashed from the bank, cancelled against an account, or refunded by the
    /// payee, each with its own accounting document.
    /// </summary>
    [Fact]
    public async Task Paid_cheques_are_cashed_from_the_bank_cancelled_against_an_account_or_refunded_by_the_payee()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var bank = await BankAsync("Paid cheques bank");
        var nima = await CorrespondentAsync("Nima payee");
        // A book of sheets 900 to 909 on this bank.
        var book = await OkAsync(new CreateChequeBookCommand { Name = "Book N", BankCode = bank, PrintForm = "1", FromNumber = 900, ToNumber = 909 });
        var day = new DateTime(2024, 11, 20);
        // Three cheques paid out of the book, numbered 901 to 903, of 50, 100 and 150.
        await OkAsync(new CreatePaymentCommand { Summary = "Nima's cheques", Date = day, Items = new[] { "901", "902", "903" }.Select((n, i) =>
            new PaymentItemCommandDto { Amount = 50 * (i + 1), ChequeOut = new() { FromChequeBookCode = book, ToCorrespondentCode = nima, ToSubsidiaryAccountCode = 2102, Number = n, Date = day.AddDays(5), Type = ChequeType.Normal } }).ToArray() });
        // All cheques paid out, keyed by number to their codes.
        var paid = (await OkAsync(new GetAllChequeQuery { IsChequeIn = false, PageNo = -1 })).Result.ToDictionary(x => x.ChequeNumber, x => x.ChequeCode);

        // Cashed: the payable cheques debited, the bank's cash credited. Cancelled against the
        // payee's account: the payable cheques debited, the payee credited back.
        var cashed = long.Parse(await OkAsync(new CashPaymentChequeCommand { ChequeCodes = new[] { paid["901"] }, Date = day.AddDays(5), Summary = "Cashed" }));
        // Cashing the cheque of 50 debits 2101 and credits the bank's cash 1101.
        Assert.Equal(new[] { (1101L, 0m, 50m), (2101L, 50m, 0m) }, await AccLinesAsync(cashed));
        // 902 is cancelled against 2102.
        var cancelled = long.Parse(await OkAsync(new CancelChequeCommand { ChequeCodes = new[] { paid["902"] }, SubsidiaryAccountCode = 2102, Date = day.AddDays(5), Summary = "Cancelled" }));
        // 2101 is debited 100 and 2102 credited 100.
        Assert.Equal(new[] { (2101L, 100m, 0m), (2102L, 0m, 100m) }, await AccLinesAsync(cancelled));
        // Refunded with no account named: taken back from the payee the payment named.
        var refunded = long.Parse(await OkAsync(new RefundPaidChequeCommand { ChequeCodes = new[] { paid["903"] }, Date = day.AddDays(6), Summary = "Refunded" }));
        // With no account given, the 150 goes back to 2102, the account named on the payment's
        // line.
        Assert.Equal(new[] { (2101L, 150m, 0m), (2102L, 0m, 150m) }, await AccLinesAsync(refunded));
    }


    /// <summary>
    /// Transfers each way between a desk and a bank issue a treasury document and an accounting
    /// document on the cash account.
    /// </summary>
    [Fact]
    public async Task Fund_transfers_between_a_desk_and_a_bank_issue_their_treasury_and_accounting_documents()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var desk = await CashDeskAsync("Float desk");
        var bank = await BankAsync("Float bank");

        // Desk to bank for 700; the create answers the request's code.
        var toBank = await OkAsync(new CreateFundTransferRequestCommand { DateLocal = "1403/09/01", Summary = "To the bank", Amount = 700, FromCashDeskCode = desk, ToBankAccountCode = bank });
        // Bank to desk for 200.
        var toDesk = await OkAsync(new CreateFundTransferRequestCommand { DateLocal = "1403/09/02", Summary = "To the desk", Amount = 200, FromBankAccountCode = bank, ToCashDeskCode = desk });

        // Reads back the first request.
        var request = await OkAsync(new GetFundTransferRequestQuery { Code = toBank });
        // It carries the desk, the bank and the 700.
        Assert.Equal((desk, bank, 700m), (request!.FromCashDeskCode!.Value, request.ToBankAccountCode!.Value, request.Amount));
        // Both on the cash account, each against the desk's or the bank's own detail account.
        Assert.Equal(new[] { (1101L, 0m, 700m), (1101L, 700m, 0m) }, await AccLinesAsync(request.TrsDocumentSerial!.Value));
        // Reads back the reverse request.
        var back = await OkAsync(new GetFundTransferRequestQuery { Code = toDesk });
        // The reverse transfer posts the same way, for 200.
        Assert.Equal(new[] { (1101L, 0m, 200m), (1101L, 200m, 0m) }, await AccLinesAsync(back!.TrsDocumentSerial!.Value));
    }

    /// <summary>
    /// A capital document issues its accounting document only once its lines have accounts and it
    /// is confirmed, and only once.
    /// </summary>
    [Fact]
    public async Task A_confirmed_capital_document_with_its_accounts_set_issues_its_accounting_document_once()
    {
        // Makes sure the chart stands and signs in.
        await EnsureAccountsAsync();
        var type = (await _program.SendAsync(new CreateCapitalistTypeCommand { Name = "Posting floats" })).Data;
        var hadi = await CorrespondentAsync("Hadi");
        // The float's account takes the people's detail accounts.
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 2103, LedgerAccountCode = 21, Name = "Floats", DetailAccountGroupCodes = [PeopleGroup] });
        // The capitalist is on 2103, which takes detail accounts of the people group Hadi's
        // correspondent is in.
        var capitalist = await OkAsync(new CreateCapitalistCommand { Name = "Hadi's float", CorrespondentCode = hadi, TypeCode = type, SubsidiaryAccountCode = 2103, Users = new[] { 1 }, IsActive = true });
        var day = new DateTime(2024, 12, 1);
        // Two lines, 30 and 70.
        var serial = await OkAsync(new CreateCapitalDocumentCommand { CapitalistCode = capitalist, Summary = "Fares", Date = day, Items = new[]
        {
            new CapitalDocumentItemParamDto { Summary = "Bus", Amount = 30, TrackingDate = day },
            new CapitalDocumentItemParamDto { Summary = "Train", Amount = 70, TrackingDate = day },
        } });

        // Not confirmed yet: refused.
        var unconfirmed = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCapitalAccDocumentCommand { Serial = serial }));
        // Only that a message is given is checked.
        Assert.NotEmpty(unconfirmed.Message);

        // The document's lines, whose codes the next step uses.
        var items = (await OkAsync(new GetCapitalDocumentQuery { Serial = serial })).Items.ToList();
        // Each line is given subsidiary 1104 by its code, and that becomes its debit side.
        await OkAsync(new SetAccountCapitalDocumentCommand { Serial = serial, Items = items.Select(x => new SetAccountCapitalDocumentItemParamDto { Code = x.Code, SubsidiaryAccountCode = 1104 }).ToList() });
        // The document is confirmed only after its accounts are set.
        await OkAsync(new ChangeCapitalDocumentStateCommand { Serials = new[] { serial }, IsConfirmed = true });
        // Issuing answers the accounting document's number.
        var number = await OkAsync(new CreateCapitalAccDocumentCommand { Serial = serial });

        // Reads that accounting document back.
        var document = await OkAsync(new GetDocumentQuery { Number = number, FiscalYear = 1403 });
        // It is in the Temp state.
        Assert.Equal(DocumentState.Temp, document.State);
        Assert.Equal(new[] { (1104L, 30m, 0m), (1104L, 70m, 0m), (2103L, 0m, 100m) }, document.Items!.Select(x => (x.SubsidiaryAccountCode!.Value, x.Debit, x.Credit)).Order());
        // The capital document keeps the number it issued.
        Assert.Equal(number, (await OkAsync(new GetCapitalDocumentQuery { Serial = serial })).AccDocumentNumber);

        // A second issue for the same document is refused.
        var twice = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCapitalAccDocumentCommand { Serial = serial }));
        // Only that a message is given is checked.
        Assert.NotEmpty(twice.Message);
    }

}
