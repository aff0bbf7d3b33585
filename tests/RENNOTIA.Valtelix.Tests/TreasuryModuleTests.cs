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
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The Treasury module's jobs through the started program on the stand-in. Treasury has no route
/// but PosType (SaleRouteTests), so its requests go through the program's IMediator, signed in.
/// </summary>
public class TreasuryModuleTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public TreasuryModuleTests(StandInProgram program) => _program = program;

    [Fact]
    public async Task Capitalist_types_are_made_read_updated_and_deleted()
    {
        using var client = await SignedIn.CreateClientAsync(_program);

        var petty = await _program.SendAsync(new CreateCapitalistTypeCommand { Name = "Petty cash" });
        var travel = await _program.SendAsync(new CreateCapitalistTypeCommand { Name = "Travel" });
        Assert.NotEqual(petty.Data, travel.Data);

        await _program.SendAsync(new UpdateCapitalistTypeCommand { Code = travel.Data, Name = "Travel advance" });
        var one = await _program.SendAsync(new GetCapitalistTypeQuery { Code = travel.Data });
        Assert.Equal("Travel advance", one.Data.Name);

        var items = await _program.SendAsync(new GetCapitalistTypeItemsQuery { Search = "advance" });
        Assert.Equal(new[] { travel.Data }, items.Data.Result.Select(x => x.Code));

        await _program.SendAsync(new DeleteCapitalistTypeCommand { Code = petty.Data });
        var list = await _program.SendAsync(new GetCapitalistTypeListQuery());
        Assert.Equal(new[] { "Travel advance" }, list.Data.Result.Select(x => x.Name));

        var empty = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCapitalistTypeCommand { Name = "" }));
        Assert.Contains("عنوان نوع تنخواه دار وارد نشده است", empty.Message);
    }

    [Fact]
    public async Task Cash_flows_are_kept_apart_by_payment_and_receipt()
    {
        using var client = await SignedIn.CreateClientAsync(_program);

        var rent = await _program.SendAsync(new CreateCashFlowCommand { Name = "Rent", IsActive = true, Type = CostIncomeCommandType.Cost });
        var sales = await _program.SendAsync(new CreateCashFlowCommand { Name = "Sales", IsActive = true, Type = CostIncomeCommandType.Income });
        var old = await _program.SendAsync(new CreateCashFlowCommand { Name = "Old rent", IsActive = false, Type = CostIncomeCommandType.Cost });

        var payments = await _program.SendAsync(new GetAllCashFlowQuery { Type = CostIncomeCommandType.Cost });
        Assert.Equal(new[] { "Old rent", "Rent" }, payments.Data.Result.Select(x => x.Name).OrderBy(x => x));

        // The choice lists hold active cash flows only.
        var items = await _program.SendAsync(new GetCashFlowItemsQuery { Type = CostIncomeCommandType.Cost });
        Assert.Equal(new[] { rent.Data }, items.Data.Result.Select(x => x.Code));

        await _program.SendAsync(new UpdateCashFlowCommand { Code = sales.Data, Name = "Sales in cash", IsActive = true });
        var one = await _program.SendAsync(new GetCashFlowQuery { Code = sales.Data });
        Assert.Equal("Sales in cash", one.Data.Name);

        await _program.SendAsync(new DeleteCashFlowCommand { Code = old.Data });
        var left = await _program.SendAsync(new GetAllCashFlowQuery { Type = CostIncomeCommandType.Cost });
        Assert.Equal(new[] { "Rent" }, left.Data.Result.Select(x => x.Name));
    }

    [Fact]
    public async Task Cost_and_income_types_take_identifiers_that_are_not_used_yet()
    {
        using var client = await SignedIn.CreateClientAsync(_program);

        var fuel = await _program.SendAsync(new CreateCostIncomeTypeCommand { Id = 7, Name = "Fuel", Type = CostIncomeCommandType.Cost });
        // An identifier left at 0 is the next one after the highest.
        var rent = await _program.SendAsync(new CreateCostIncomeTypeCommand { Name = "Rent income", Type = CostIncomeCommandType.Income });
        var next = await _program.SendAsync(new GetCostIncomeTypeMaxIdQuery());
        Assert.Equal(9, next.Data);

        var taken = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCostIncomeTypeCommand { Id = 7, Name = "Fuel again", Type = CostIncomeCommandType.Cost }));
        Assert.Contains("شناسه تکراری است", taken.Message);

        await _program.SendAsync(new UpdateCostIncomeTypeCommand { Code = fuel.Data, Id = 7, Name = "Fuel and oil", Type = CostIncomeCommandType.Cost });
        await _program.SendAsync(new DeleteCostIncomeTypeCommand { Code = rent.Data, Type = CostIncomeCommandType.Income });
        var kept = await _program.QueryAsync<string>("SELECT Name FROM Trs_Hazineh_Daramad");
        Assert.Equal(new[] { "Fuel and oil" }, kept);
    }

    [Fact]
    public async Task Cheque_books_list_their_sheets_from_first_to_last_number()
    {
        using var client = await SignedIn.CreateClientAsync(_program);

        var first = await _program.SendAsync(new CreateChequeBookCommand { Name = "Book A", BankCode = 1, PrintForm = "1", FromNumber = 100, ToNumber = 104 });
        var second = await _program.SendAsync(new CreateChequeBookCommand { Name = "Book B", BankCode = 1, PrintForm = "1", FromNumber = 200, ToNumber = 201 });
        Assert.NotEqual(first.Data, second.Data);

        var sheets = await _program.SendAsync(new GetAllChequeBookSheetQuery { ChequeBookCode = first.Data });
        Assert.Equal(new long[] { 100, 101, 102, 103, 104 }, sheets.Data.Result.Select(x => x.Number));
        Assert.All(sheets.Data.Result, x => Assert.Equal(0, x.State));
        var others = await _program.SendAsync(new GetAllChequeBookSheetQuery { ChequeBookCode = second.Data });
        Assert.Equal(2, others.Data.RecordCount);

        var blank = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateChequeBookCommand { Name = "Book C", BankCode = 1, PrintForm = "1", FromNumber = 0, ToNumber = 5 }));
        Assert.Contains("از شماره درست وارد نشده است", blank.Message);
    }

    [Fact]
    public async Task Terminal_results_and_payments_for_an_unknown_terminal_are_refused_and_not_logged()
    {
        using var client = await SignedIn.CreateClientAsync(_program);

        var logged = await _program.SendAsync(new LogPosCommand { TerminalID = "T-404", ResponseCode = "00", TraceNumber = "77" });
        Assert.True(logged.Error);
        Assert.Contains("کارتخوان وجود ندارد", logged.Message);

        var sent = await _program.SendAsync(new SendPosCommand { PosCode = 404, Price = 1000 });
        Assert.True(sent.Error);

        var log = await _program.SendAsync(new GetAllPosLogQuery { Code = 404 });
        Assert.Empty(log.Data.Result);
    }

    [Fact]
    public async Task Payments_and_receipts_with_an_empty_line_or_no_serial_are_refused_and_write_no_document()
    {
        using var client = await SignedIn.CreateClientAsync(_program);

        var payment = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreatePaymentCommand
        {
            Summary = "Rent", Date = DateTime.Today, Items = new[] { new PaymentItemCommandDto { Amount = 500 } }
        }));
        Assert.Contains(string.Format("ردیف {0} اطلاعات مربوط به دریافت وارد نشده است", 1), payment.Message);

        var receipt = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new UpdateReceiptCommand
        {
            Summary = "Sale", Date = DateTime.Today, Items = new[] { new ReceiptItemCommandDto { Amount = 500, Income = new ReceiptItemIncomeCommandDto() } }
        }));
        Assert.Contains("سریال سند خزانه وارد نشده است", receipt.Message);

        var documents = await _program.SendAsync(new GetAllTreasuryDocumentQuery());
        Assert.Empty(documents.Data.Result);
    }
}
