using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;
using RENNOTIA.Valtelix.Application.Features.Accounting.CodeingSetting.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.CodeingSetting.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Account.Command;
using RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.BandStatement.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Command;
using RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.EndYearOperation.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The Accounting module's requests have no route of the program: they are sent through the
/// started program's IMediator in a signed-in scope.
/// </summary>
public class AccountingModuleTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public AccountingModuleTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Signs in; the login carries the coding lengths of the company's chart of accounts
    /// (group 1 digit, ledger 2, subsidiary 4, detail group 3, detail 8).
    /// </summary>
    private async Task SignInAsync()
    {
        (await SignedIn.CreateClientAsync(_program)).Dispose();
        var login = _program.LoginInfo!;
        login.GroupAccountLength = 1;
        login.LedgerAccountLength = 2;
        login.SubsidiaryAccountLength = 4;
        login.DetailAccountGroupLength = 3;
        login.DetailAccountLength = 8;
    }

    private async Task<T> OkAsync<T>(MediatR.IRequest<RENNOTIA.Valtelix.Application.Responses.BaseCommandResponse<T>> request)
    {
        var response = await _program.SendAsync(request);
        Assert.False(response.Error, response.Message);
        return response.Data;
    }

    /// <summary>Makes group 1, ledger 11 and subsidiary 1101 unless they are there.</summary>
    private async Task EnsureChartAsync()
    {
        if ((await _program.QueryAsync<long>("SELECT Code FROM Tblmoain WHERE Code = 1101")).Any()) return;
        await OkAsync(new CreateGroupAccountCommand { Code = 1, Name = "Assets" });
        await OkAsync(new CreateLedgerAccountCommand { Code = 11, GroupAccountCode = 1, Name = "Current assets" });
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 1101, LedgerAccountCode = 11, Name = "Cash", DetailAccountGroupCodes = [] });
    }

    [Fact]
    public async Task Chart_of_accounts_groups_ledgers_and_subsidiaries_are_made_read_and_listed()
    {
        await SignInAsync();
        await EnsureChartAsync();
        await OkAsync(new CreateGroupAccountCommand { Code = 3, Name = "Equity", LatinName = "Eq" });
        await OkAsync(new CreateLedgerAccountCommand { Code = 31, GroupAccountCode = 3, Name = "Capital" });
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 3101, LedgerAccountCode = 31, Name = "Owners", DetailAccountGroupCodes = [] });

        var groups = (await OkAsync(new GetAllGroupAccountQuery { PageNo = -1 })).Result.ToDictionary(x => x.Code);
        Assert.Equal("Equity", groups[3].Name);
        Assert.Equal(1, groups[1].ChildCount);
        Assert.Equal("Eq", (await OkAsync(new GetGroupAccountQuery { Code = 3 })).LatinName);

        var ledgers = (await OkAsync(new GetAllLedgerAccountQuery { GroupCode = 3, PageNo = -1 })).Result;
        Assert.Equal(31, Assert.Single(ledgers).Code);

        var subsidiaries = (await OkAsync(new GetAllSubsidiaryAccountQuery { PageNo = -1 })).Result.Select(x => x.Code).ToList();
        Assert.Contains(1101L, subsidiaries);
        Assert.Contains(3101L, subsidiaries);

        // The validator: a ledger whose code does not start with its group's code.
        var refused = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new CreateLedgerAccountCommand { Code = 41, GroupAccountCode = 3, Name = "Wrong" }));
        Assert.Contains("کد حساب کل باید با کد گروه مرتبط با آن شروع شود", refused.Message);
    }

    [Fact]
    public async Task Standard_descriptions_are_made_changed_listed_by_subsidiary_and_deleted()
    {
        await SignInAsync();
        await EnsureChartAsync();
        var general = await OkAsync(new CreateStandardDescriptionCommand { Summary = "Monthly rent" });
        var cash = await OkAsync(new CreateStandardDescriptionCommand { Summary = "Cash count", SubsidiaryAccountCode = 1101 });
        Assert.NotEqual(general, cash);

        await OkAsync(new UpdateStandardDescriptionCommand { Code = cash, Summary = "Cash count at close", SubsidiaryAccountCode = 1101 });
        var read = await OkAsync(new GetStandardDescriptionQuery { Code = cash });
        Assert.Equal("Cash count at close", read.Summary);
        Assert.Equal("Cash", read.SubsidiaryAccountName);

        // A subsidiary's list holds its own descriptions and those of no subsidiary.
        var forCash = (await OkAsync(new GetAllStandardDescriptionQuery { SubsidiaryAccountCode = 1101, PageNo = -1 })).Result.Select(x => x.Code).ToList();
        Assert.Contains(general, forCash);
        Assert.Contains(cash, forCash);

        await OkAsync(new DeleteStandardDescriptionCommand { Code = general });
        Assert.DoesNotContain(general, (await OkAsync(new GetAllStandardDescriptionQuery { PageNo = -1 })).Result.Select(x => x.Code));

        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateStandardDescriptionCommand { Summary = " " }));
        Assert.Contains("لطفا شرح را وارد کنید", refused.Message);
    }

    [Fact]
    public async Task Coding_lengths_are_saved_once_then_changed_and_accounts_are_counted()
    {
        await SignInAsync();
        await EnsureChartAsync();
        // Lengths as the login carries them: no level changes, so existing accounts don't block.
        await OkAsync(new SetCodeingSettingCommand { GroupAccountLength = 1, LedgerAccountLength = 2, SubsidiaryAccountLength = 4, DetailAccountGroupLength = 3, DetailAccountLength = 8 });
        await OkAsync(new SetCodeingSettingCommand { GroupAccountLength = 1, LedgerAccountLength = 2, SubsidiaryAccountLength = 4, DetailAccountGroupLength = 4, DetailAccountLength = 9 });
        Assert.Single(await _program.QueryAsync<int>("SELECT LenTafsil FROM HS_CodeingLength"));

        var setting = await OkAsync(new GetCodeingSettingQuery());
        Assert.Equal(9, setting.DetailAccountLength);
        Assert.Equal(4, setting.DetailAccountGroupLength);
        Assert.True(setting.SubsidiaryAccountCount >= 1);

        var count = await OkAsync(new GetAccountCountQuery());
        Assert.Equal(setting.GroupAccountCount, count.GroupAccountCount);
        Assert.Equal(setting.LedgerAccountCount, count.LedgerAccountCount);
        Assert.True(count.SubsidiaryAccountCount >= 1);

        // Changing a level's length while accounts of that level stand is refused.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new SetCodeingSettingCommand
            { GroupAccountLength = 2, LedgerAccountLength = 3, SubsidiaryAccountLength = 5, DetailAccountGroupLength = 3, DetailAccountLength = 8 }));
        Assert.Contains("برای تغییر طول گروه حساب نباید هیچ حسابی از این نوع در سیستم موجود باشد", refused.Message);
    }

    [Fact]
    public async Task Detail_account_groups_and_their_detail_accounts_are_made_listed_and_looked_up()
    {
        await SignInAsync();
        // A detail-level group's code is its level's account (990) followed by the Id.
        var people = await OkAsync(new CreateDetailAccountGroupCommand { Id = "104", Name = "People", Level = DetailAccountLevel.D });
        Assert.Equal(990104, people.Code);
        Assert.Equal((int)DetailAccountLevel.Detail, people.Level);
        var projects = await OkAsync(new CreateDetailAccountGroupCommand { Id = "105", Name = "Projects", Level = DetailAccountLevel.A });
        Assert.Equal(992105, projects.Code);
        Assert.Equal((int)DetailAccountLevel.Project, projects.Level);

        var ali = await OkAsync(new CreateDetailAccountCommand { GroupCode = people.Code, Name = "Ali", CurrencyTypeCode = 1 });
        var sara = await OkAsync(new CreateDetailAccountCommand { GroupCode = people.Code, Name = "Sara", CurrencyTypeCode = 1 });
        Assert.Equal(ali.Code + 1, sara.Code);
        Assert.Equal(ali.Id + 1, sara.Id);

        var inGroup = (await OkAsync(new GetAllDetailAccountQuery { GroupCode = people.Code })).Result.Select(x => x.Name).ToList();
        Assert.Equal(["Ali", "Sara"], inGroup.OrderBy(x => x));
        Assert.Equal(sara.Code, await OkAsync(new GetDetailAccountCodeByIdQuery { Id = sara.Id }));
        Assert.Equal(sara.Id + 1, await OkAsync(new GetMaxDetailAccountIdQuery { GroupCode = people.Code }));
        Assert.True(await OkAsync(new IsDuplicatedDetailAccountQuery { Name = "S a r a" }));
        Assert.False(await OkAsync(new IsDuplicatedDetailAccountQuery { Name = "Sara", Code = sara.Code }));
        var items = (await OkAsync(new GetDetailAccountItemsQuery { GroupCode = people.Code, PageNo = -1 })).Result;
        Assert.Equal(2, items.Count());

        var groups = (await OkAsync(new GetAllDetailAccountGroupQuery { Level = DetailAccountLevel.Both, PageNo = -1 })).Result.Select(x => x.Code).ToList();
        Assert.Contains(people.Code, groups);
        Assert.Contains(projects.Code, groups);

        // A group with detail accounts stays; an empty one goes.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteDetailAccountGroupCommand { Code = people.Code }));
        Assert.Contains("دارای سطح تفصیلی می باشد", refused.Message);
        await OkAsync(new DeleteDetailAccountGroupCommand { Code = projects.Code });
        Assert.DoesNotContain(projects.Code, (await OkAsync(new GetAllDetailAccountGroupQuery { Level = DetailAccountLevel.Both, PageNo = -1 })).Result.Select(x => x.Code));

        // The validator: a detail account in a group that does not stand.
        var unknown = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateDetailAccountCommand { GroupCode = 990999, Name = "Nobody", CurrencyTypeCode = 1 }));
        Assert.Contains("کد گروه وارد شده نامعتبر است", unknown.Message);
    }

    /// <summary>A document of the fiscal year 1403: cash (or the account given) debited, suppliers credited.</summary>
    private static CreateDocumentCommand Document(long number, decimal amount, DateTime date, DocumentState state = DocumentState.Temp, long debitAccount = 1101) => new()
    {
        IssuerSystem = Domain.Enums.SystemModule.Hesab,
        State = state,
        Type = AccDocumentType.Normal,
        FiscalYear = 1403,
        Number = number,
        DailyCode = number,
        ReferenceCode = number,
        Date = date,
        Summary = "Document " + number,
        IssuerUsername = "admin",
        Items =
        [
            new DocumentItemParamDto { Index = 1, Summary = "cash in", Debit = amount, Credit = 0, CurrencyTypeCode = 1, Account = new AccountParamDto { SubsidiaryCode = debitAccount } },
            new DocumentItemParamDto { Index = 2, Summary = "owed", Debit = 0, Credit = amount, CurrencyTypeCode = 1, Account = new AccountParamDto { SubsidiaryCode = 2101 } }
        ]
    };

    private async Task EnsureDocumentsAsync()
    {
        await EnsureChartAsync();
        if (!(await _program.QueryAsync<long>("SELECT Code FROM Tblmoain WHERE Code = 2101")).Any())
        {
            await OkAsync(new CreateGroupAccountCommand { Code = 2, Name = "Liabilities" });
            await OkAsync(new CreateLedgerAccountCommand { Code = 21, GroupAccountCode = 2, Name = "Payables" });
            await OkAsync(new CreateSubsidiaryAccountCommand { Code = 2101, LedgerAccountCode = 21, Name = "Suppliers", DetailAccountGroupCodes = [] });
        }
        if ((await _program.QueryAsync<long>("SELECT Code FROM TblSanad WHERE Code = 1 AND SalMali = 1403")).Any()) return;
        await OkAsync(Document(1, 1000, new DateTime(2024, 5, 1)));
        await OkAsync(Document(2, 250, new DateTime(2024, 4, 1), DocumentState.Certain));
    }

    [Fact]
    public async Task Documents_are_made_with_their_articles_and_read_back()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();

        var first = await OkAsync(new GetDocumentQuery { Number = 1, FiscalYear = 1403 });
        Assert.Equal("Document 1", first.Summary);
        Assert.Equal(2, first.Items.Count());
        Assert.Equal(1000m, first.Items.Sum(x => x.Debit));
        Assert.Equal("1403/02/12", first.DateLocal);

        var all = (await OkAsync(new GetAllDocumentQuery { PageNo = -1 })).Result.ToDictionary(x => x.Number);
        Assert.Equal(250m, all[2].SumDebit);
        Assert.True(all[2].IsCertained);
        Assert.False(all[1].IsCertained);

        // The validator: a number already taken.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(Document(2, 10, new DateTime(2024, 6, 1))));
        Assert.Contains("شماره سند تکراری است", refused.Message);
    }

    [Fact]
    public async Task Articles_are_listed_totalled_and_counted_and_turnover_sums_them_by_group()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();

        var cash = (await OkAsync(new GetAllArticleQuery { SubsidiaryAccountCodes = [1101], FromFiscalYear = 1403, ToFiscalYear = 1403, FromNumber = 1, ToNumber = 2, PageNo = -1 })).Result.ToList();
        Assert.Equal([1L, 2L], cash.Select(x => x.DocumentNumber).OrderBy(x => x));
        Assert.Equal(1250m, cash.Sum(x => x.Debit));

        var footer = await OkAsync(new GetAllArticleActionQuery { ActionFooter = "Debit=SUM,Credit=SUM", FromFiscalYear = 1403, ToFiscalYear = 1403, FromNumber = 1, ToNumber = 2, SubsidiaryAccountCodes = [1101, 2101] });
        Assert.Equal(1250m, footer.Debit);
        Assert.Equal(1250m, footer.Credit);
        var everyCash = (await OkAsync(new GetAllArticleQuery { SubsidiaryAccountCodes = [1101], PageNo = -1 })).Result;
        Assert.Equal(everyCash.Count(), await OkAsync(new GetArticleCountQuery { Account = new AccountParamDto { SubsidiaryCode = 1101 } }));

        // Turnover by group over documents 1 and 2: only the certain one when only certain ones are asked for.
        var all = (await OkAsync(new GetGroupAccountTurnoverQuery { Types = [AccDocumentType.Normal], FromNumber = 1, ToNumber = 2, PageNo = -1 })).Result.ToDictionary(x => x.Code);
        Assert.Equal(1250m, all[1].DebitBalance);
        Assert.Equal(1250m, all[2].CreditBalance);
        var certain = (await OkAsync(new GetGroupAccountTurnoverQuery { Types = [AccDocumentType.Normal], States = [DocumentStateTurnover.Certain], FromNumber = 1, ToNumber = 2, PageNo = -1 })).Result.ToDictionary(x => x.Code);
        Assert.Equal(250m, certain[1].DebitTurnover);
        Assert.Equal(0m, certain[1].CreditTurnover);
    }

    [Fact]
    public async Task Articles_of_an_account_are_transferred_to_another_unless_a_document_is_certain()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 1102, LedgerAccountCode = 11, Name = "Petty cash", DetailAccountGroupCodes = [] });
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 1103, LedgerAccountCode = 11, Name = "Safe", DetailAccountGroupCodes = [] });
        await OkAsync(Document(3, 40, new DateTime(2024, 6, 1), debitAccount: 1102));

        await OkAsync(new TransferAccountCommand { FromAccount = new AccountParamDto { SubsidiaryCode = 1102 }, ToAccount = new AccountParamDto { SubsidiaryCode = 1103 } });
        Assert.Equal(0, await OkAsync(new GetArticleCountQuery { Account = new AccountParamDto { SubsidiaryCode = 1102 } }));
        Assert.Equal(1, await OkAsync(new GetArticleCountQuery { Account = new AccountParamDto { SubsidiaryCode = 1103 } }));

        // Suppliers stand in the certain document 2: their articles stay.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new TransferAccountCommand
            { FromAccount = new AccountParamDto { SubsidiaryCode = 2101 }, ToAccount = new AccountParamDto { SubsidiaryCode = 1103 } }));
        Assert.Contains("قطعی و یا نهایی شده است امکان انتقال وجود ندارد", refused.Message);
    }

    [Fact]
    public async Task Commercial_books_are_made_changed_confirmed_and_deleted_and_a_period_is_made_certain()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        await OkAsync(new CreateCommercialBookCommand { FromDate = "1403/01/01", ToDate = "1403/03/31", TrackingNo = "T-1", Description = "spring", GroupedBy = 1 });
        await OkAsync(new CreateCommercialBookCommand { FromDate = "1403/04/01", ToDate = "1403/06/31", TrackingNo = "T-2", Description = "summer", GroupedBy = 1 });
        var books = (await OkAsync(new GetAllCommercialBookQuery { PageNo = -1 })).Result.ToDictionary(x => x.TrackingNo);
        var spring = books["T-1"];
        var summer = books["T-2"];

        await OkAsync(new UpdateCommercialBookCommand { CommercialBookIn = new() { Code = summer.Code, FromDate = "1403/04/01", ToDate = "1403/06/31", TrackingNo = "T-2b", Description = "summer", GroupedBy = 1 } });
        await OkAsync(new ConfirmCommercialBookCommand { Code = spring.Code });
        var confirmed = (await OkAsync(new GetAllCommercialBookQuery { State = 1, PageNo = -1 })).Result;
        Assert.Equal("T-1", Assert.Single(confirmed).TrackingNo);

        // A confirmed book stays; once its confirmation is taken back it goes.
        await Assert.ThrowsAsync<ApplicationException>(() => _program.SendAsync(new DeleteCommercialBookCommand { Code = spring.Code }));
        await OkAsync(new RetConfirmCommercialBookCommand { Code = spring.Code });
        await OkAsync(new DeleteCommercialBookCommand { Code = spring.Code });
        Assert.Equal("T-2b", Assert.Single((await OkAsync(new GetAllCommercialBookQuery { PageNo = -1 })).Result).TrackingNo);

        // The period's documents become certain (document 10 is dated 1403/05/11).
        await OkAsync(Document(10, 70, new DateTime(2024, 8, 1)));
        await OkAsync(new ConfirmDocCommercialBookCommand { FiscalYear = 1403, FromDate = "1403/05/01", ToDate = "1403/05/31" });
        Assert.Equal(DocumentState.Certain, (await OkAsync(new GetDocumentQuery { Number = 10, FiscalYear = 1403 })).State);
        Assert.Equal(DocumentState.Temp, (await OkAsync(new GetDocumentQuery { Number = 1, FiscalYear = 1403 })).State);

        var invalid = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new UpdateCommercialBookCommand { CommercialBookIn = new() { Code = summer.Code, FromDate = "x", ToDate = "1403/06/31" } }));
        Assert.Contains("تاریخ شروع معتبر نیست", invalid.Message);
    }

    [Fact]
    public async Task The_years_opening_and_closing_documents_articles_are_listed_apart()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        var opening = Document(20, 500, new DateTime(2024, 3, 20));
        opening.Type = AccDocumentType.Opening;
        await OkAsync(opening);
        var closing = Document(21, 300, new DateTime(2025, 3, 19));
        closing.Type = AccDocumentType.Closing;
        await OkAsync(closing);

        var openingArticles = (await OkAsync(new OpeningDocumentQuery { PageNo = -1 })).Result.ToList();
        Assert.Equal(2, openingArticles.Count);
        Assert.All(openingArticles, x => Assert.Equal(20, x.DocumentNumber));
        var closingArticles = (await OkAsync(new ClosingDocumentQuery { PageNo = -1 })).Result.ToList();
        Assert.Equal(300m, closingArticles.Sum(x => x.Credit));
        Assert.All(closingArticles, x => Assert.Equal(21, x.DocumentNumber));
    }

    [Fact]
    public async Task A_documents_articles_are_replaced_by_its_installments()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        await OkAsync(Document(30, 600, new DateTime(2024, 7, 1)));

        await OkAsync(new UpdateInstallmentDocumentCommand
        {
            Number = 30,
            FiscalYear = 1403,
            Installments =
            [
                new DocumentItemParamDto { Index = 1, Summary = "cash in", Debit = 600, Credit = 0, CurrencyTypeCode = 1, Account = new AccountParamDto { SubsidiaryCode = 1101 } },
                new DocumentItemParamDto { Index = 2, Summary = "first installment", Debit = 0, Credit = 200, CurrencyTypeCode = 1, Account = new AccountParamDto { SubsidiaryCode = 2101 } },
                new DocumentItemParamDto { Index = 3, Summary = "second installment", Debit = 0, Credit = 400, CurrencyTypeCode = 1, Account = new AccountParamDto { SubsidiaryCode = 2101 } }
            ]
        });

        var read = await OkAsync(new GetDocumentQuery { Number = 30, FiscalYear = 1403 });
        Assert.Equal(["cash in", "first installment", "second installment"], read.Items!.OrderBy(x => x.Index).Select(x => x.Summary));
        Assert.Equal("Document 30", read.Summary);
    }

    [Fact]
    public async Task Bank_statements_are_made_and_read_and_their_lines_matched_with_articles()
    {
        await SignInAsync();
        await EnsureChartAsync();
        var banks = await OkAsync(new CreateDetailAccountGroupCommand { Id = "107", Name = "Banks", Level = DetailAccountLevel.D });
        var bank = await OkAsync(new CreateDetailAccountCommand { GroupCode = banks.Code, Name = "City bank", CurrencyTypeCode = 1 });

        await OkAsync(new CreateBankStatementCommand { SubsidiaryAccountCode = 1101, BankDetailAccountCode = bank.Code, StartDateLocal = "1403/01/01" });
        await OkAsync(new CreateBankStatementCommand { SubsidiaryAccountCode = 1101, BankDetailAccountCode = bank.Code, StartDateLocal = "1403/07/01" });

        var statements = (await OkAsync(new GetAllBankStatementQuery { PageNo = -1 })).Result.Where(x => x.BankDetailAccountCode == bank.Code).ToList();
        Assert.Equal(2, statements.Count);
        var read = await OkAsync(new GetBankStatementQuery { Code = statements[0].Code });
        Assert.Equal("City bank", read.BankDetailAccountName);
        Assert.Equal("Cash", read.SubsidiaryAccountName);
        Assert.Empty((await OkAsync(new GetBankStatementTemplateItemsQuery())).Result);

        // A statement line matched with a document article, then the match taken back.
        await EnsureDocumentsAsync();
        await OkAsync(new AddBankStatementItemCommand { BankStatementCode = read.Code, StartDateLocal = "1403/01/01", Items =
            [new BankStatementItemParamDto { Index = 1, TrackingDateLocal = "1403/02/12", Debit = 0, Credit = 1000, Balance = 1000, Summary = "deposit", TrackingCode = "D1", Description = "" }] });
        var line = Assert.Single((await OkAsync(new GetAllBankStatementItemQuery { BankStatementCode = read.Code, PageNo = -1 })).Result);
        var article = (await OkAsync(new GetDocumentQuery { Number = 1, FiscalYear = 1403 })).Items!.Single(x => x.SubsidiaryAccountCode == 1101);
        await OkAsync(new CreateBankStatementDiscrepancyLinkCommand { BankStatementCode = read.Code, ArticleCodes = [article.Code], BankStatementItemCodes = [line.Code], IsTwoWay = true });
        var linked = Assert.Single((await OkAsync(new GetAllBankStatementItemQuery { BankStatementCode = read.Code, PageNo = -1 })).Result);
        Assert.NotNull(linked.BankDiscrepancyLinkCode);
        Assert.Equal(2, (await _program.QueryAsync<long>("SELECT CodeLink FROM Hs_LinkConfilict WHERE CodeLink = @Code", new { Code = linked.BankDiscrepancyLinkCode })).Count());

        await OkAsync(new DeleteBankStatementDiscrepancyLinkCommand { BankStatementCode = read.Code, LinkCodes = [linked.BankDiscrepancyLinkCode!.Value] });
        Assert.Null(Assert.Single((await OkAsync(new GetAllBankStatementItemQuery { BankStatementCode = read.Code, PageNo = -1 })).Result).BankDiscrepancyLinkCode);
    }
}
