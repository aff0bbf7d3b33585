/*
 * Exercises the Accounting module's commands and queries, plus two dashboard queries, by sending
 * them through the program the class fixture starts and checking answers, validator refusals and
 * stored rows. xUnit gives every test the same fixture, so the chart and documents that
 * EnsureChartAsync and EnsureDocumentsAsync build are made once, behind SQL lookups, and later
 * tests reuse them. Every test signs in first, then uses OkAsync where a request must succeed and
 * SendAsync inside Assert.ThrowsAsync where it must be refused. QueryAsync and ExecuteAsync reach
 * the tables directly, to check what was stored or to write a row no command here makes.
 */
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
using RENNOTIA.Valtelix.Application.Features.Accounting.Article.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.Article.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.BankDiscrepancy.Commands;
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
using RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;
using RENNOTIA.Valtelix.Application.Enums.Dashboard;
using RENNOTIA.Valtelix.Application.Features.Dashboard;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The Accounting module's requests have no route of the program: they are sent through the
/// started program's IMediator in a signed-in scope.
/// </summary>
public class AccountingModuleTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// The one fixture instance for the whole class. xUnit builds a new AccountingModuleTests for
    /// each test, but it passes this same object every time, so rows written by one test are still
    /// there for the next.
    /// </summary>
    private readonly StandInProgram _program;

    /// <summary>
    /// xUnit calls this once per test with the shared fixture. Nothing else is set up here, so the
    /// chart and documents come only from the Ensure helpers below.
    /// </summary>
    public AccountingModuleTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Every test calls this before its first request, because the requests run in a signed-in
    /// scope. The code-length checks that the validators make follow this sign-in: a group code
    /// takes one digit.
    /// </summary>
    private Task SignInAsync() => SignedIn.SignInWithChartCodingAsync(_program);

    /// <summary>
    /// Wraps the fixture's OkAsync for a request whose response is a BaseCommandResponse of T and
    /// returns the T. Tests that expect a refusal call _program.SendAsync instead, so that the
    /// exception reaches Assert.ThrowsAsync.
    /// </summary>
    private Task<T> OkAsync<T>(MediatR.IRequest<RENNOTIA.Valtelix.Application.Responses.BaseCommandResponse<T>> request) => _program.OkAsync(request);

    /// <summary>Makes group 1, ledger 11 and subsidiary 1101 unless they are there.</summary>
    private async Task EnsureChartAsync()
    {
        // Only subsidiary 1101 is looked up. The three accounts are always made together, so when
        // 1101 exists, group 1 and ledger 11 exist too, and making them again is skipped.
        if ((await _program.QueryAsync<long>("SELECT Code FROM Tblmoain WHERE Code = 1101")).Any()) return;
        // The codes nest. Ledger 11 starts with its group's code 1, and subsidiary 1101 starts
        // with its ledger's code 11, so they meet the prefix rule checked at the end of the first
        // test, with lengths 1, 2 and 4.
        await OkAsync(new CreateGroupAccountCommand { Code = 1, Name = "Assets" });
        await OkAsync(new CreateLedgerAccountCommand { Code = 11, GroupAccountCode = 1, Name = "Current assets" });
        // An empty DetailAccountGroupCodes list gives the cash account no floating detail groups,
        // so its articles never need a detail account.
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 1101, LedgerAccountCode = 11, Name = "Cash", DetailAccountGroupCodes = [] });
    }

    /// <summary>
    /// Builds a second branch of the chart (group 3, ledger 31, subsidiary 3101) beside the one
    /// from EnsureChartAsync. It reads that branch back through the list and single-item queries,
    /// then checks two validator refusals.
    /// </summary>
    [Fact]
    public async Task Chart_of_accounts_groups_ledgers_and_subsidiaries_are_made_read_and_listed()
    {
        await SignInAsync();
        await EnsureChartAsync();
        await OkAsync(new CreateGroupAccountCommand { Code = 3, Name = "Equity", LatinName = "Eq" });
        await OkAsync(new CreateLedgerAccountCommand { Code = 31, GroupAccountCode = 3, Name = "Capital" });
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 3101, LedgerAccountCode = 31, Name = "Owners", DetailAccountGroupCodes = [] });

        // ToDictionary throws if the list holds a code twice, so this line also checks that each
        // group appears only once.
        var groups = (await OkAsync(new GetAllGroupAccountQuery { PageNo = -1 })).Result.ToDictionary(x => x.Code);
        Assert.Equal("Equity", groups[3].Name);
        // Group 1 has just one ledger, 11. No test in this class makes any other ledger under
        // group 1, so its ChildCount stays at 1.
        Assert.Equal(1, groups[1].ChildCount);
        // LatinName is checked through the single-group query. The list above is only used for
        // names and child counts.
        Assert.Equal("Eq", (await OkAsync(new GetGroupAccountQuery { Code = 3 })).LatinName);

        // The GroupCode filter leaves only ledgers of group 3. Assert.Single fails if any other
        // ledger, such as 11 or 21, shows up.
        var ledgers = (await OkAsync(new GetAllLedgerAccountQuery { GroupCode = 3, PageNo = -1 })).Result;
        Assert.Equal(31, Assert.Single(ledgers).Code);

        // This list is not filtered by group. Other tests add more subsidiaries to the same
        // database, so the test checks membership instead of the full list.
        var subsidiaries = (await OkAsync(new GetAllSubsidiaryAccountQuery { PageNo = -1 })).Result.Select(x => x.Code).ToList();
        Assert.Contains(1101L, subsidiaries);
        Assert.Contains(3101L, subsidiaries);

        // The validator: a ledger whose code does not start with its group's code.
        var refused = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new CreateLedgerAccountCommand { Code = 41, GroupAccountCode = 3, Name = "Wrong" }));
        // Ledger 41 fits the two-digit ledger length, but 41 does not start with 3, its group's
        // code. Only the prefix rule can cause this refusal.
        Assert.Contains("کد حساب کل باید با کد گروه مرتبط با آن شروع شود", refused.Message);
        // The code lengths come from the login, which reads the company's coding: a group takes one digit.
        var wrongLength = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateGroupAccountCommand { Code = 12, Name = "Long" }));
        // 12 has two digits, one more than the one-digit group length.
        Assert.Contains("کد حساب گروه باید به طول 1 کاراکتر باشد", wrongLength.Message);
    }

    /// <summary>
    /// Standard descriptions can be general or tied to one subsidiary. The test makes one of each,
    /// changes and reads the tied one, lists by subsidiary, deletes the general one and checks the
    /// empty-summary refusal.
    /// </summary>
    [Fact]
    public async Task Standard_descriptions_are_made_changed_listed_by_subsidiary_and_deleted()
    {
        await SignInAsync();
        await EnsureChartAsync();
        // The create command returns the new description's code. The test later uses that code to
        // update, read, list and delete the description.
        var general = await OkAsync(new CreateStandardDescriptionCommand { Summary = "Monthly rent" });
        // This description is tied to subsidiary 1101. The general one above has no
        // SubsidiaryAccountCode.
        var cash = await OkAsync(new CreateStandardDescriptionCommand { Summary = "Cash count", SubsidiaryAccountCode = 1101 });
        Assert.NotEqual(general, cash);

        // The update sends SubsidiaryAccountCode 1101 again together with the new summary, so the
        // description stays tied to cash.
        await OkAsync(new UpdateStandardDescriptionCommand { Code = cash, Summary = "Cash count at close", SubsidiaryAccountCode = 1101 });
        var read = await OkAsync(new GetStandardDescriptionQuery { Code = cash });
        Assert.Equal("Cash count at close", read.Summary);
        // The read fills in the subsidiary's name, which comes from the chart. "Cash" is the name
        // EnsureChartAsync gave 1101.
        Assert.Equal("Cash", read.SubsidiaryAccountName);

        // A subsidiary's list holds its own descriptions and those of no subsidiary.
        var forCash = (await OkAsync(new GetAllStandardDescriptionQuery { SubsidiaryAccountCode = 1101, PageNo = -1 })).Result.Select(x => x.Code).ToList();
        // The general description, which has no subsidiary, is still part of cash's list.
        Assert.Contains(general, forCash);
        Assert.Contains(cash, forCash);

        await OkAsync(new DeleteStandardDescriptionCommand { Code = general });
        // After the delete, the general description is missing even from the list with no
        // subsidiary filter.
        Assert.DoesNotContain(general, (await OkAsync(new GetAllStandardDescriptionQuery { PageNo = -1 })).Result.Select(x => x.Code));

        // A summary of a single space is refused in the same way as an empty one, so whitespace
        // counts as no summary.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateStandardDescriptionCommand { Summary = " " }));
        Assert.Contains("لطفا شرح را وارد کنید", refused.Message);
    }

    /// <summary>
    /// Setting the coding lengths twice leaves one stored row. After that, the test compares the
    /// account counts of two queries and checks that a length change at levels that already have
    /// accounts is refused.
    /// </summary>
    [Fact]
    public async Task Coding_lengths_are_saved_once_then_changed_and_accounts_are_counted()
    {
        await SignInAsync();
        await EnsureChartAsync();
        // Lengths as the login carries them: no level changes, so existing accounts don't block.
        await OkAsync(new SetCodeingSettingCommand { GroupAccountLength = 1, LedgerAccountLength = 2, SubsidiaryAccountLength = 4, DetailAccountGroupLength = 3, DetailAccountLength = 8 });
        // The second call changes only the detail-group length (3 to 4) and the detail length (8
        // to 9).
        await OkAsync(new SetCodeingSettingCommand { GroupAccountLength = 1, LedgerAccountLength = 2, SubsidiaryAccountLength = 4, DetailAccountGroupLength = 4, DetailAccountLength = 9 });
        // One LenTafsil value after two calls means the second call changed the stored row instead
        // of adding a second one.
        Assert.Single(await _program.QueryAsync<int>("SELECT LenTafsil FROM HS_CodeingLength"));

        // The read returns the values of the second call, 9 and 4. Each count is at least 1
        // because subsidiary 1101 exists.
        var setting = await OkAsync(new GetCodeingSettingQuery());
        Assert.Equal(9, setting.DetailAccountLength);
        Assert.Equal(4, setting.DetailAccountGroupLength);
        Assert.True(setting.SubsidiaryAccountCount >= 1);

        var count = await OkAsync(new GetAccountCountQuery());
        // The settings query and the account-count query are checked against each other, not
        // against fixed numbers, because other tests keep adding accounts.
        Assert.Equal(setting.GroupAccountCount, count.GroupAccountCount);
        Assert.Equal(setting.LedgerAccountCount, count.LedgerAccountCount);
        Assert.True(count.SubsidiaryAccountCount >= 1);

        // Changing a level's length while accounts of that level stand is refused.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new SetCodeingSettingCommand
            { GroupAccountLength = 2, LedgerAccountLength = 3, SubsidiaryAccountLength = 5, DetailAccountGroupLength = 3, DetailAccountLength = 8 }));
        // Group, ledger and subsidiary lengths all change in this command (1 to 2, 2 to 3, 4 to
        // 5), and all three levels have accounts, so it fails validation.
        Assert.Contains("برای تغییر طول گروه حساب نباید هیچ حسابی از این نوع در سیستم موجود باشد", refused.Message);
    }

    /// <summary>
    /// Makes two detail-account groups, one at each level, and two detail accounts in the first
    /// group. It checks the code numbering, the lookups and the duplicate-name check, and that a
    /// group with accounts cannot be deleted while an empty one can.
    /// </summary>
    [Fact]
    public async Task Detail_account_groups_and_their_detail_accounts_are_made_listed_and_looked_up()
    {
        await SignInAsync();
        // A detail-level group's code is its level's account (990) followed by the Id.
        var people = await OkAsync(new CreateDetailAccountGroupCommand { Id = "104", Name = "People", Level = DetailAccountLevel.D });
        // This line pins the code rule in a worked case: 990 followed by the Id "104" gives
        // 990104.
        Assert.Equal(990104, people.Code);
        // Level D is stored as the Detail level. For the projects group below, A becomes Project
        // and its prefix is 992, so Id "105" gives 992105.
        Assert.Equal((int)DetailAccountLevel.Detail, people.Level);
        var projects = await OkAsync(new CreateDetailAccountGroupCommand { Id = "105", Name = "Projects", Level = DetailAccountLevel.A });
        Assert.Equal(992105, projects.Code);
        Assert.Equal((int)DetailAccountLevel.Project, projects.Level);

        var ali = await OkAsync(new CreateDetailAccountCommand { GroupCode = people.Code, Name = "Ali", CurrencyTypeCode = 1 });
        var sara = await OkAsync(new CreateDetailAccountCommand { GroupCode = people.Code, Name = "Sara", CurrencyTypeCode = 1 });
        // Sara is made right after Ali in the same group, so her code and her id are each Ali's
        // plus one.
        Assert.Equal(ali.Code + 1, sara.Code);
        Assert.Equal(ali.Id + 1, sara.Id);

        var inGroup = (await OkAsync(new GetAllDetailAccountQuery { GroupCode = people.Code })).Result.Select(x => x.Name).ToList();
        // The names are sorted before the compare, so the order the query returns does not matter.
        Assert.Equal(["Ali", "Sara"], inGroup.OrderBy(x => x));
        // Looking up by id returns the account's code, which ties the two numberings together.
        Assert.Equal(sara.Code, await OkAsync(new GetDetailAccountCodeByIdQuery { Id = sara.Id }));
        // The query answers one past the last id in the group: Sara's id plus one.
        Assert.Equal(sara.Id + 1, await OkAsync(new GetMaxDetailAccountIdQuery { GroupCode = people.Code }));
        // "S a r a" is reported as a duplicate of Sara, so spaces inside the name are not counted
        // when names are compared.
        Assert.True(await OkAsync(new IsDuplicatedDetailAccountQuery { Name = "S a r a" }));
        // When Sara's own code is passed, her record is left out of the check, so keeping her name
        // unchanged is not a duplicate.
        Assert.False(await OkAsync(new IsDuplicatedDetailAccountQuery { Name = "Sara", Code = sara.Code }));
        // The items query for the group gives both accounts.
        var items = (await OkAsync(new GetDetailAccountItemsQuery { GroupCode = people.Code, PageNo = -1 })).Result;
        Assert.Equal(2, items.Count());

        // Level Both lists groups of both levels, so the D group and the A group each appear.
        var groups = (await OkAsync(new GetAllDetailAccountGroupQuery { Level = DetailAccountLevel.Both, PageNo = -1 })).Result.Select(x => x.Code).ToList();
        Assert.Contains(people.Code, groups);
        Assert.Contains(projects.Code, groups);

        // A group with detail accounts stays; an empty one goes.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteDetailAccountGroupCommand { Code = people.Code }));
        // The people group still holds Ali and Sara, so its delete is refused. The projects group
        // has no accounts and is deleted on the next line.
        Assert.Contains("دارای سطح تفصیلی می باشد", refused.Message);
        await OkAsync(new DeleteDetailAccountGroupCommand { Code = projects.Code });
        Assert.DoesNotContain(projects.Code, (await OkAsync(new GetAllDetailAccountGroupQuery { Level = DetailAccountLevel.Both, PageNo = -1 })).Result.Select(x => x.Code));

        // The validator: a detail account in a group that does not stand.
        var unknown = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateDetailAccountCommand { GroupCode = 990999, Name = "Nobody", CurrencyTypeCode = 1 }));
        // Group code 990999 was never made, so the create command's group check refuses it.
        Assert.Contains("کد گروه وارد شده نامعتبر است", unknown.Message);
    }

    /// <summary>
    /// Links one new group of each level (D, S, A) to subsidiary 1105. It checks that each of the
    /// three level queries lists only its own group, and that the D group counts its one detail
    /// account.
    /// </summary>
    [Fact]
    public async Task A_subsidiarys_floating_groups_are_listed_a_level_each_with_their_detail_accounts_counted()
    {
        await SignInAsync();
        await EnsureChartAsync();
        // The array index matches the level: 0 is the D group, 1 the S group, 2 the A group. The
        // lists below use the same order.
        long[] groups =
        [
            (await OkAsync(new CreateDetailAccountGroupCommand { Id = "121", Name = "Members", Level = DetailAccountLevel.D })).Code,
            (await OkAsync(new CreateDetailAccountGroupCommand { Id = "122", Name = "Branches", Level = DetailAccountLevel.S })).Code,
            (await OkAsync(new CreateDetailAccountGroupCommand { Id = "123", Name = "Sites", Level = DetailAccountLevel.A })).Code
        ];
        // Reza is the only detail account made in these three groups, which gives the ChildCount
        // of 1 asserted at the end.
        await OkAsync(new CreateDetailAccountCommand { GroupCode = groups[0], Name = "Reza", CurrencyTypeCode = 1 });
        // Subsidiary 1105 takes all three groups at once, copied from the array.
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 1105, LedgerAccountCode = 11, Name = "Deposits", DetailAccountGroupCodes = [.. groups] });

        // Query i goes with group i: floating detail with D, cost center with S, project with A.
        var lists = new[]
        {
            (await OkAsync(new GetSubsidiaryAccountListRelevantToDetailFloatingGroupQuery { SubsidiaryCode = 1105 })).ToList(),
            (await OkAsync(new GetSubsidiaryAccountListRelevantToCostCenterGroupQuery { SubsidiaryCode = 1105 })).ToList(),
            (await OkAsync(new GetSubsidiaryAccountListRelevantToProjectGroupQuery { SubsidiaryCode = 1105 })).ToList()
        };
        for (var i = 0; i < 3; i++)
            Assert.Equal([groups[i]], lists[i].Select(x => x.Code).Intersect(groups));
        // Only the D group's row is checked for ChildCount, since Reza is in that group.
        Assert.Equal(1, lists[0].Single(x => x.Code == groups[0]).ChildCount);
    }

    /// <summary>
    /// A subsidiary that already has a document keeps its current detail groups on update, but
    /// cannot take a new group.
    /// </summary>
    [Fact]
    public async Task A_subsidiary_with_documents_keeps_its_groups_on_update_but_takes_no_new_one()
    {
        await SignInAsync();
        // EnsureDocumentsAsync is needed because the Document helper credits subsidiary 2101,
        // which that helper makes.
        await EnsureDocumentsAsync();
        var linked = (await OkAsync(new CreateDetailAccountGroupCommand { Id = "124", Name = "Tills", Level = DetailAccountLevel.D })).Code;
        var added = (await OkAsync(new CreateDetailAccountGroupCommand { Id = "125", Name = "Safes", Level = DetailAccountLevel.D })).Code;
        // Subsidiary 1109 is linked only to the "linked" group. The "added" group is kept back for
        // the refused update.
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 1109, LedgerAccountCode = 11, Name = "Petty cash", DetailAccountGroupCodes = [linked] });
        // Document 90 debits 1109, so the subsidiary now has an article. That article has no
        // detail account.
        await OkAsync(Document(90, 40, new DateTime(2024, 6, 1), debitAccount: 1109));

        // Its articles use no detail account; the groups it has are sent back unchanged.
        Assert.True(await OkAsync(new UpdateSubsidiaryAccountCommand { Code = 1109, Name = "Petty cash box", DetailAccountGroupCodes = [linked] }));
        // The same update with the "added" group appended is refused, because the subsidiary has
        // documents.
        var refused = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new UpdateSubsidiaryAccountCommand { Code = 1109, Name = "Petty cash box", DetailAccountGroupCodes = [linked, added] }));
        // Assert.Single requires exactly one validation error, and its message names the group
        // being added.
        Assert.Contains("امکان اضافه کردن گروه تفصیل Safes", Assert.Single(refused.Errors).ErrorMessage);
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

    /// <summary>
    /// Makes the chart, the payables branch 2, 21 and 2101, and documents 1 and 2 of fiscal year
    /// 1403. Each step is skipped when its rows are already there, so any test can call this first.
    /// </summary>
    private async Task EnsureDocumentsAsync()
    {
        await EnsureChartAsync();
        // 2101 is checked on its own because EnsureChartAsync may already have run without the
        // payables branch being made.
        if (!(await _program.QueryAsync<long>("SELECT Code FROM Tblmoain WHERE Code = 2101")).Any())
        {
            await OkAsync(new CreateGroupAccountCommand { Code = 2, Name = "Liabilities" });
            await OkAsync(new CreateLedgerAccountCommand { Code = 21, GroupAccountCode = 2, Name = "Payables" });
            await OkAsync(new CreateSubsidiaryAccountCommand { Code = 2101, LedgerAccountCode = 21, Name = "Suppliers", DetailAccountGroupCodes = [] });
        }
        // Only document 1 is looked up, since documents 1 and 2 are always made together.
        if ((await _program.QueryAsync<long>("SELECT Code FROM TblSanad WHERE Code = 1 AND SalMali = 1403")).Any()) return;
        await OkAsync(Document(1, 1000, new DateTime(2024, 5, 1)));
        // Document 2 is dated earlier than document 1 but numbered after it, and it is the only
        // Certain one. The certain-only turnover, the refused transfer and the IsCertained checks
        // all depend on it.
        await OkAsync(Document(2, 250, new DateTime(2024, 4, 1), DocumentState.Certain));
    }

    /// <summary>
    /// Reads document 1 back with its articles, checks the list view of both documents, and checks
    /// two validator refusals.
    /// </summary>
    [Fact]
    public async Task Documents_are_made_with_their_articles_and_read_back()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();

        var first = await OkAsync(new GetDocumentQuery { Number = 1, FiscalYear = 1403 });
        Assert.Equal("Document 1", first.Summary);
        // The Document helper writes two articles, one debit and one credit, so the debit total is
        // the amount, 1000.
        Assert.Equal(2, first.Items.Count());
        Assert.Equal(1000m, first.Items.Sum(x => x.Debit));
        // DateLocal is the document's date written in the Solar Hijri calendar: the helper's date
        // for document 1 comes back as 1403/02/12.
        Assert.Equal("1403/02/12", first.DateLocal);

        var all = (await OkAsync(new GetAllDocumentQuery { PageNo = -1 })).Result.ToDictionary(x => x.Number);
        // SumDebit in the list row is document 2's amount, 250.
        Assert.Equal(250m, all[2].SumDebit);
        // A Certain document lists as certained and a Temp one does not.
        Assert.True(all[2].IsCertained);
        Assert.False(all[1].IsCertained);

        // The validator: a number already taken.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(Document(2, 10, new DateTime(2024, 6, 1))));
        // Number 2 is already taken in 1403. The different amount and date don't matter, because
        // the number alone causes the refusal.
        Assert.Contains("شماره سند تکراری است", refused.Message);
        // A temp document sent without its article list is refused with the validator's message.
        var noItems = Document(5, 10, new DateTime(2024, 6, 1));
        // Items is set to null after the helper filled it. Number 5 is not used anywhere else, so
        // the missing articles are the only reason for the refusal.
        noItems.Items = null;
        var empty = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(noItems));
        Assert.Contains("سند باید حداقل شامل دو آرتیکل باشد", empty.Message);
    }

    /// <summary>
    /// Deletes two documents and a note with Recycle set. The test then checks that their rows are
    /// gone and that Gn_Recycle_Bin holds one entry for each, tagged by kind.
    /// </summary>
    [Fact]
    public async Task Deleted_documents_and_notes_are_kept_in_the_recycle_bin()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        await OkAsync(Document(41, 70, new DateTime(2024, 9, 1)));
        await OkAsync(Document(42, 80, new DateTime(2024, 9, 2)));
        var note = Document(43, 90, new DateTime(2024, 9, 3));
        // The note reuses the helper's article list and date. Notes are stored in NoteSanad, not
        // TblSanad, as the SQL below shows.
        await OkAsync(new CreateNoteDocumentCommand { FiscalYear = 1403, Number = 43, DailyCode = 43, ReferenceCode = 43, Date = note.Date, Summary = "Note 43", Items = note.Items });

        // Two documents are deleted in one command. RequesterSystem and Recycle are both set, and
        // FiscalYear names the year of the numbers.
        await OkAsync(new DeleteDocumentCommand { Numbers = [41, 42], RequesterSystem = Domain.Enums.SystemModule.Hesab, Recycle = true, FiscalYear = 1403 });
        await OkAsync(new DeleteNoteDocumentCommand { Numbers = [43], Recycle = true, FiscalYear = 1403 });

        // The UNION covers both tables, so an empty result means all three are gone.
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM TblSanad WHERE Code IN (41, 42) UNION SELECT Code FROM NoteSanad WHERE Code = 43"));
        // Ordered by Code, the bin rows come back in the order of the two deletes: documents
        // first, then the note.
        var bin = (await _program.QueryAsync<(string Key, string Group, byte[] Image)>("SELECT KeyValues, GroupName, ImageL1 FROM Gn_Recycle_Bin ORDER BY Code")).ToList();
        // The whole bin is compared. KeyValues holds number;year and GroupName tells documents
        // from notes, so this holds only while no other test here puts rows in the bin.
        Assert.Equal([("41;1403", "Accounting"), ("42;1403", "Accounting"), ("43;1403", "AccountingNote")], bin.Select(x => (x.Key, x.Group)));
        // The note's ImageL1 bytes, read as UTF-8, contain its summary. That shows the deleted
        // content was kept, not just its key.
        Assert.Contains("Note 43", System.Text.Encoding.UTF8.GetString(bin[2].Image));
    }

    [Fact]
    public async Task A_note_given_a_new_number_keeps_its_lines()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        // The helper is used here only for its articles and date. Its number 44 is reused for the
        // note.
        var note = Document(44, 60, new DateTime(2024, 9, 4));
        await OkAsync(new CreateNoteDocumentCommand { FiscalYear = 1403, Number = 44, DailyCode = 44, ReferenceCode = 44, Date = note.Date, Summary = "Note 44", Items = note.Items });
        // IsNote makes the query read the note instead of a document with the same number.
        var stored = (await OkAsync(new GetDocumentQuery { Number = 44, FiscalYear = 1403, IsNote = true })).Items.ToList();
        // Each article the test will send takes the stored code of the line with the same Index,
        // so the update names the existing lines.
        foreach (var item in note.Items) item.Code = stored.Single(x => x.Index == item.Index).Code;

        // CurrentNumber 44 says which note is changed, and Number 45 is its new number. DailyCode
        // and ReferenceCode stay at 44.
        await OkAsync(new UpdateNoteDocumentCommand { CurrentNumber = 44, CurrentState = DocumentState.Note, FiscalYear = 1403, Number = 45, DailyCode = 44, ReferenceCode = 44, Date = note.Date, Summary = "Note 45", Items = note.Items });
        var moved = await OkAsync(new GetDocumentQuery { Number = 45, FiscalYear = 1403, IsNote = true });
        // The codes are sorted on both sides, so the check is that the same set of line codes now
        // belongs to note 45.
        Assert.Equal(stored.Select(x => x.Code).Order(), moved.Items.Select(x => x.Code).Order());
        // Listed as notes only, the note is there and document 1 is not.
        var notes = (await OkAsync(new GetAllDocumentQuery { IsNote = true, PageNo = -1 })).Result.Select(x => x.Number).ToList();
        Assert.Contains(45L, notes);
        Assert.DoesNotContain(1L, notes);
    }

    /// <summary>
    /// Moves note 46 to Temp and document 47 to Note, then checks that each one keeps its debit
    /// total in its new table and is gone from the old one.
    /// </summary>
    [Fact]
    public async Task A_note_made_temp_and_a_temp_made_note_keep_their_lines()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        var note = Document(46, 30, new DateTime(2024, 9, 5));
        await OkAsync(new CreateNoteDocumentCommand { FiscalYear = 1403, Number = 46, DailyCode = 46, ReferenceCode = 46, Date = note.Date, Summary = "Note 46", Items = note.Items });
        await OkAsync(Document(47, 20, new DateTime(2024, 9, 6)));

        // FromState and ToState give the direction of each move. Numbers is a list, but each call
        // here moves one item.
        await OkAsync(new ChangeDocumentStateCommand { Numbers = [46], FromState = DocumentState.Note, ToState = DocumentState.Temp });
        await OkAsync(new ChangeDocumentStateCommand { Numbers = [47], FromState = DocumentState.Temp, ToState = DocumentState.Note });

        // Number 46 is read without IsNote, as a document now, and 47 with IsNote, as a note.
        // Their debits, 30 and 20, are the amounts they were made with.
        Assert.Equal(30m, (await OkAsync(new GetDocumentQuery { Number = 46, FiscalYear = 1403 })).Items.Sum(x => x.Debit));
        Assert.Equal(20m, (await OkAsync(new GetDocumentQuery { Number = 47, FiscalYear = 1403, IsNote = true })).Items.Sum(x => x.Debit));
        // The old tables no longer hold 46 as a note or 47 as a document.
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM NoteSanad WHERE Code = 46 UNION SELECT Code FROM TblSanad WHERE Code = 47"));
    }

    /// <summary>
    /// Sums articles of documents 1 and 2 (debit 1000 and 250 on cash, the same amounts credited to
    /// suppliers) through article lists, footers, counts and group, ledger and detail turnovers.
    /// </summary>
    [Fact]
    public async Task Articles_are_listed_totalled_and_counted_and_turnover_sums_them_by_group()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();

        // Subsidiary 1101 with numbers 1 to 2 in 1403 gives one debit article per document: 1000 +
        // 250 = 1250.
        var cash = (await OkAsync(new GetAllArticleQuery { SubsidiaryAccountCodes = [1101], FromFiscalYear = 1403, ToFiscalYear = 1403, FromNumber = 1, ToNumber = 2, PageNo = -1 })).Result.ToList();
        Assert.Equal([1L, 2L], cash.Select(x => x.DocumentNumber).OrderBy(x => x));
        Assert.Equal(1250m, cash.Sum(x => x.Debit));

        // ActionFooter lists Field=SUM pairs separated by commas. With both accounts included,
        // debit 1250 comes from cash and credit 1250 from suppliers.
        var footer = await OkAsync(new GetAllArticleActionQuery { ActionFooter = "Debit=SUM,Credit=SUM", FromFiscalYear = 1403, ToFiscalYear = 1403, FromNumber = 1, ToNumber = 2, SubsidiaryAccountCodes = [1101, 2101] });
        Assert.Equal(1250m, footer.Debit);
        Assert.Equal(1250m, footer.Credit);
        var everyCash = (await OkAsync(new GetAllArticleQuery { SubsidiaryAccountCodes = [1101], PageNo = -1 })).Result;
        // The count query is compared with the unfiltered list, not a fixed number, because other
        // tests add articles on 1101.
        Assert.Equal(everyCash.Count(), await OkAsync(new GetArticleCountQuery { Account = new AccountParamDto { SubsidiaryCode = 1101 } }));

        // Turnover by group over documents 1 and 2: only the certain one when only certain ones are asked for.
        var all = (await OkAsync(new GetGroupAccountTurnoverQuery { Types = [AccDocumentType.Normal], FromNumber = 1, ToNumber = 2, PageNo = -1 })).Result.ToDictionary(x => x.Code);
        Assert.Equal(1250m, all[1].DebitBalance);
        Assert.Equal(1250m, all[2].CreditBalance);
        var certain = (await OkAsync(new GetGroupAccountTurnoverQuery { Types = [AccDocumentType.Normal], States = [DocumentStateTurnover.Certain], FromNumber = 1, ToNumber = 2, PageNo = -1 })).Result.ToDictionary(x => x.Code);
        // With only Certain states, document 2 is the only one counted: 250 debit and nothing
        // credited on group 1.
        Assert.Equal(250m, certain[1].DebitTurnover);
        Assert.Equal(0m, certain[1].CreditTurnover);
        // Without a type list every type counts, in the turnover and in the ledger footer.
        Assert.Equal(1250m, (await OkAsync(new GetGroupAccountTurnoverQuery { FromNumber = 1, ToNumber = 2, PageNo = -1 })).Result.Single(x => x.Code == 1).DebitBalance);
        Assert.Equal(1250m, (await OkAsync(new GetActionOfLedgerAccountTurnoverQuery { ActionFooter = "DebitTurnover=SUM", FromNumber = 1, ToNumber = 2, GroupAccountCode = 1 })).DebitTurnover);
        // A selection keeps the other ledgers' lines out of the ledger turnover and of its footer.
        Assert.Equal(0m, (await OkAsync(new GetLedgerAccountTurnoverQuery { FromNumber = 1, ToNumber = 2, SelectionCriteria = "11", PageNo = -1 })).Result.Single(x => x.Code == 21).CreditTurnover);
        Assert.Equal(0m, (await OkAsync(new GetLedgerAccountTurnoverActionQuery { ActionFooter = "CreditTurnover=SUM", FromNumber = 1, ToNumber = 2, SelectionCriteria = "11" })).CreditTurnover);
    }

    /// <summary>
    /// Moves all articles of one subsidiary to another, and shows the move is refused when the
    /// source has an article in a certain document.
    /// </summary>
    [Fact]
    public async Task Articles_of_an_account_are_transferred_to_another_unless_a_document_is_certain()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 1102, LedgerAccountCode = 11, Name = "Petty cash", DetailAccountGroupCodes = [] });
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 1103, LedgerAccountCode = 11, Name = "Safe", DetailAccountGroupCodes = [] });
        // Document 3 puts a single debit article on 1102, the account that is then emptied.
        await OkAsync(Document(3, 40, new DateTime(2024, 6, 1), debitAccount: 1102));

        await OkAsync(new TransferAccountCommand { FromAccount = new AccountParamDto { SubsidiaryCode = 1102 }, ToAccount = new AccountParamDto { SubsidiaryCode = 1103 } });
        // After the transfer, 1102 has no articles and 1103 has the one from document 3.
        Assert.Equal(0, await OkAsync(new GetArticleCountQuery { Account = new AccountParamDto { SubsidiaryCode = 1102 } }));
        Assert.Equal(1, await OkAsync(new GetArticleCountQuery { Account = new AccountParamDto { SubsidiaryCode = 1103 } }));

        // Suppliers stand in the certain document 2: their articles stay.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new TransferAccountCommand
            { FromAccount = new AccountParamDto { SubsidiaryCode = 2101 }, ToAccount = new AccountParamDto { SubsidiaryCode = 1103 } }));
        // Subsidiary 2101 is credited in the certain document 2, so the transfer is refused.
        Assert.Contains("قطعی و یا نهایی شده است امکان انتقال وجود ندارد", refused.Message);
    }

    /// <summary>
    /// Settles debit articles of subsidiary 1106 against credit articles. A credit of the same
    /// amount is chosen over a smaller one, and settling by amount matches what is left of a partly
    /// settled debit.
    /// </summary>
    [Fact]
    public async Task Articles_are_settled_an_equal_credit_first_and_by_amount_on_what_a_debit_has_left()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 1106, LedgerAccountCode = 11, Name = "Advances", DetailAccountGroupCodes = [] });
        var date = new DateTime(2024, 12, 1);
        // Makes a one-document article on 1106 and returns its code. For a debit, the helper's
        // first line goes to 1106. For a credit, the first line stays on cash and the second line
        // moves from 2101 to 1106.
        async Task<long> ArticleAsync(long number, decimal amount, bool debit)
        {
            var document = Document(number, amount, date, debitAccount: debit ? 1106 : 1101);
            // Last() is the helper's credit line, which is moved here to 1106.
            if (!debit) document.Items!.Last().Account!.SubsidiaryCode = 1106;
            await OkAsync(document);
            // Each of these documents has exactly one article on 1106, and Single returns that
            // article's code.
            return (await OkAsync(new GetDocumentQuery { Number = number, FiscalYear = 1403 })).Items!.Single(x => x.SubsidiaryAccountCode == 1106).Code;
        }
        // Debit 500 on document 80, then credits 300 and 500 on documents 81 and 82.
        var debit = await ArticleAsync(80, 500, true);
        var small = await ArticleAsync(81, 300, false);
        var equal = await ArticleAsync(82, 500, false);

        // Debit 500 against credits 300 and 500: the credit of its own amount settles it whole.
        await OkAsync(new SettleArticlesCommand { DebitArticleCodes = [debit], CreditArticleCodes = [small, equal], FiscalYear = 1403 });
        // Hs_ArtiklPassed pairs debit and credit article codes. The debit's only pair is the 500
        // credit, and the 300 credit is left open.
        Assert.Equal([equal], await _program.QueryAsync<long>("SELECT ArtiklBes FROM Hs_ArtiklPassed WHERE ArtiklBed = @Debit", new { Debit = debit }));

        // A debit of 400 with 100 settled has 300 left, which the credit of 300 matches.
        var partly = await ArticleAsync(83, 400, true);
        await OkAsync(new SettleArticlesCommand { DebitArticleCodes = [partly], CreditArticleCodes = [await ArticleAsync(84, 100, false)], FiscalYear = 1403 });
        // Settling by amount over all of 1106 then pairs that 300 with credit 81's 300, which is
        // still open, and MablaghPass records 300.
        await OkAsync(new AutoSettleArticlesCommand { SubsidiaryAccountCode = 1106, IsSettleByAmount = true });
        Assert.Equal([300m], await _program.QueryAsync<decimal>("SELECT MablaghPass FROM Hs_ArtiklPassed WHERE ArtiklBed = @Debit AND ArtiklBes = @Credit", new { Debit = partly, Credit = small }));
    }

    /// <summary>
    /// Makes two commercial books, changes one, and confirms and unconfirms the other before
    /// deleting it. It then makes a month's documents certain and checks a bad date.
    /// </summary>
    [Fact]
    public async Task Commercial_books_are_made_changed_confirmed_and_deleted_and_a_period_is_made_certain()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        // The create command returns the new book's code. It is checked against the listed T-1 row
        // further down.
        var made = await OkAsync(new CreateCommercialBookCommand { FromDate = "1403/01/01", ToDate = "1403/03/31", TrackingNo = "T-1", Description = "spring", GroupedBy = 1 });
        await OkAsync(new CreateCommercialBookCommand { FromDate = "1403/04/01", ToDate = "1403/06/31", TrackingNo = "T-2", Description = "summer", GroupedBy = 1 });
        // Keyed by TrackingNo, the list gives each book's code for the later commands.
        var books = (await OkAsync(new GetAllCommercialBookQuery { PageNo = -1 })).Result.ToDictionary(x => x.TrackingNo);
        var spring = books["T-1"];
        var summer = books["T-2"];
        Assert.Equal(spring.Code, made);

        // The update wraps its fields in CommercialBookIn. Only TrackingNo changes, from T-2 to
        // T-2b.
        await OkAsync(new UpdateCommercialBookCommand { CommercialBookIn = new() { Code = summer.Code, FromDate = "1403/04/01", ToDate = "1403/06/31", TrackingNo = "T-2b", Description = "summer", GroupedBy = 1 } });
        await OkAsync(new ConfirmCommercialBookCommand { Code = spring.Code });
        // State 1 lists only confirmed books, and only spring is confirmed.
        var confirmed = (await OkAsync(new GetAllCommercialBookQuery { State = 1, PageNo = -1 })).Result;
        Assert.Equal("T-1", Assert.Single(confirmed).TrackingNo);

        // A confirmed book stays; once its confirmation is taken back it goes.
        await Assert.ThrowsAsync<ApplicationException>(() => _program.SendAsync(new DeleteCommercialBookCommand { Code = spring.Code }));
        await OkAsync(new RetConfirmCommercialBookCommand { Code = spring.Code });
        await OkAsync(new DeleteCommercialBookCommand { Code = spring.Code });
        // Only summer is left, under its new tracking number.
        Assert.Equal("T-2b", Assert.Single((await OkAsync(new GetAllCommercialBookQuery { PageNo = -1 })).Result).TrackingNo);

        // The period's documents become certain (document 10 is dated 1403/05/11).
        await OkAsync(Document(10, 70, new DateTime(2024, 8, 1)));
        await OkAsync(new ConfirmDocCommercialBookCommand { FiscalYear = 1403, FromDate = "1403/05/01", ToDate = "1403/05/31" });
        // Inside the range, document 10 becomes Certain, while document 1 outside it stays Temp.
        Assert.Equal(DocumentState.Certain, (await OkAsync(new GetDocumentQuery { Number = 10, FiscalYear = 1403 })).State);
        Assert.Equal(DocumentState.Temp, (await OkAsync(new GetDocumentQuery { Number = 1, FiscalYear = 1403 })).State);

        var invalid = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new UpdateCommercialBookCommand { CommercialBookIn = new() { Code = summer.Code, FromDate = "x", ToDate = "1403/06/31" } }));
        // The book is known, but "x" cannot be read as a date, so the start date is refused.
        Assert.Contains("تاریخ شروع معتبر نیست", invalid.Message);
    }

    /// <summary>
    /// Opening and closing documents have their own article lists. Each list holds only the
    /// articles of documents of its type, and not those of the Normal documents 1 and 2.
    /// </summary>
    [Fact]
    public async Task The_years_opening_and_closing_documents_articles_are_listed_apart()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        var opening = Document(20, 500, new DateTime(2024, 3, 20));
        // Only the type is changed on the helper's command. Documents 20 and 21 keep two articles
        // each.
        opening.Type = AccDocumentType.Opening;
        await OkAsync(opening);
        var closing = Document(21, 300, new DateTime(2025, 3, 19));
        closing.Type = AccDocumentType.Closing;
        await OkAsync(closing);

        var openingArticles = (await OkAsync(new OpeningDocumentQuery { PageNo = -1 })).Result.ToList();
        // Both articles of document 20 are listed, and Assert.All checks that no other document's
        // articles are in the list.
        Assert.Equal(2, openingArticles.Count);
        Assert.All(openingArticles, x => Assert.Equal(20, x.DocumentNumber));
        var closingArticles = (await OkAsync(new ClosingDocumentQuery { PageNo = -1 })).Result.ToList();
        // The closing document's credit line is its amount, 300.
        Assert.Equal(300m, closingArticles.Sum(x => x.Credit));
        Assert.All(closingArticles, x => Assert.Equal(21, x.DocumentNumber));
    }

    /// <summary>
    /// An End document of 1403 cannot be deleted once 1404, the year after it, has an opening
    /// document.
    /// </summary>
    [Fact]
    public async Task A_years_end_document_stays_once_the_year_after_it_has_an_opening_document()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        // Two years follow 1403; only the next one, 1404, has its opening document.
        foreach (short year in new short[] { 1404, 1405 })
            await OkAsync(new CreateFiscalYearCommand { Code = year, Name = year.ToString(), FromDateLocal = year + "/01/01", ToDateLocal = year + "/12/29" });
        // The program makes a year's documents only while signed in to it, so 1404's opening document is written as stored.
        await _program.ExecuteAsync("INSERT INTO TblSanad (Code, SalMali, CodeSanadType, Doc_DateM) VALUES (1, 1404, 2, '2025-03-21')");
        // Document 22 is made as an End document of 1403 through the normal create command.
        var end = Document(22, 100, new DateTime(2025, 3, 19));
        end.Type = AccDocumentType.End;
        await OkAsync(end);

        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteDocumentCommand { Numbers = [22], RequesterSystem = Domain.Enums.SystemModule.Hesab, FiscalYear = 1403 }));
        // The refusal comes from the 1404 row written above, and its message names document 22.
        Assert.Contains("امکان حذف یا ویرایش سند اختتامیه شماره 22 وجود ندارد", refused.Message);
    }

    /// <summary>
    /// Replacing a document's articles with an installment list leaves the document's header,
    /// including its summary, unchanged.
    /// </summary>
    [Fact]
    public async Task A_documents_articles_are_replaced_by_its_installments()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        // Document 30 debits cash 600 and credits suppliers 600.
        await OkAsync(Document(30, 600, new DateTime(2024, 7, 1)));

        // The new list keeps the 600 debit and splits the credit into 200 + 400 = 600, so the
        // document stays balanced.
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
        // Ordered by Index, the three new summaries are all that is left. The helper's "owed" line
        // is gone.
        Assert.Equal(["cash in", "first installment", "second installment"], read.Items!.OrderBy(x => x.Index).Select(x => x.Summary));
        Assert.Equal("Document 30", read.Summary);
    }

    /// <summary>
    /// Makes two statements for one bank on cash, reads one back, then links one statement line
    /// with a document article and removes the link again.
    /// </summary>
    [Fact]
    public async Task Bank_statements_are_made_and_read_and_their_lines_matched_with_articles()
    {
        await SignInAsync();
        await EnsureChartAsync();
        // Group 107 is a D-level group with code 990107. The bank is a detail account in it.
        var banks = await OkAsync(new CreateDetailAccountGroupCommand { Id = "107", Name = "Banks", Level = DetailAccountLevel.D });
        var bank = await OkAsync(new CreateDetailAccountCommand { GroupCode = banks.Code, Name = "City bank", CurrencyTypeCode = 1 });

        await OkAsync(new CreateBankStatementCommand { SubsidiaryAccountCode = 1101, BankDetailAccountCode = bank.Code, StartDateLocal = "1403/01/01" });
        // Same subsidiary and same bank, with a different start date. Both statements are kept.
        await OkAsync(new CreateBankStatementCommand { SubsidiaryAccountCode = 1101, BankDetailAccountCode = bank.Code, StartDateLocal = "1403/07/01" });

        // The filter on this bank's code leaves out statements that other tests make.
        var statements = (await OkAsync(new GetAllBankStatementQuery { PageNo = -1 })).Result.Where(x => x.BankDetailAccountCode == bank.Code).ToList();
        Assert.Equal(2, statements.Count);
        // Either statement works here, since both carry the same bank and account names.
        var read = await OkAsync(new GetBankStatementQuery { Code = statements[0].Code });
        Assert.Equal("City bank", read.BankDetailAccountName);
        Assert.Equal("Cash", read.SubsidiaryAccountName);
        Assert.Empty((await OkAsync(new GetBankStatementTemplateItemsQuery())).Result);

        // A statement line matched with a document article, then the match taken back.
        await EnsureDocumentsAsync();
        // The line is a credit of 1000 on 1403/02/12, the same day and amount as document 1's cash
        // debit.
        await OkAsync(new AddBankStatementItemCommand { BankStatementCode = read.Code, StartDateLocal = "1403/01/01", Items =
            [new BankStatementItemParamDto { Index = 1, TrackingDateLocal = "1403/02/12", Debit = 0, Credit = 1000, Balance = 1000, Summary = "deposit", TrackingCode = "D1", Description = "" }] });
        var line = Assert.Single((await OkAsync(new GetAllBankStatementItemQuery { BankStatementCode = read.Code, PageNo = -1 })).Result);
        var article = (await OkAsync(new GetDocumentQuery { Number = 1, FiscalYear = 1403 })).Items!.Single(x => x.SubsidiaryAccountCode == 1101);
        // IsTwoWay joins the article and the statement line in one link.
        await OkAsync(new CreateBankStatementDiscrepancyLinkCommand { BankStatementCode = read.Code, ArticleCodes = [article.Code], BankStatementItemCodes = [line.Code], IsTwoWay = true });
        var linked = Assert.Single((await OkAsync(new GetAllBankStatementItemQuery { BankStatementCode = read.Code, PageNo = -1 })).Result);
        Assert.NotNull(linked.BankDiscrepancyLinkCode);
        // Two rows in Hs_LinkConfilict carry the new link code.
        Assert.Equal(2, (await _program.QueryAsync<long>("SELECT CodeLink FROM Hs_LinkConfilict WHERE CodeLink = @Code", new { Code = linked.BankDiscrepancyLinkCode })).Count());

        await OkAsync(new DeleteBankStatementDiscrepancyLinkCommand { BankStatementCode = read.Code, LinkCodes = [linked.BankDiscrepancyLinkCode!.Value] });
        // After the delete, the line has no link code.
        Assert.Null(Assert.Single((await OkAsync(new GetAllBankStatementItemQuery { BankStatementCode = read.Code, PageNo = -1 })).Result).BankDiscrepancyLinkCode);
    }

    /// <summary>A bank of its own (detail group and account) and a statement of it on cash, from 1403/01/01.</summary>
    private async Task<long> NewBankStatementAsync(string groupId, string bankName)
    {
        // The statement is on cash, so the chart must exist. Each caller passes its own group id
        // and bank name, so each gets a bank of its own.
        await EnsureChartAsync();
        var group = await OkAsync(new CreateDetailAccountGroupCommand { Id = groupId, Name = bankName + " accounts", Level = DetailAccountLevel.D });
        var bank = await OkAsync(new CreateDetailAccountCommand { GroupCode = group.Code, Name = bankName, CurrencyTypeCode = 1 });
        await OkAsync(new CreateBankStatementCommand { SubsidiaryAccountCode = 1101, BankDetailAccountCode = bank.Code, StartDateLocal = "1403/01/01" });
        // Since the bank is new, Single finds exactly the one statement just made.
        return (await OkAsync(new GetAllBankStatementQuery { PageNo = -1 })).Result.Single(x => x.BankDetailAccountCode == bank.Code).Code;
    }

    /// <summary>
    /// Every line is sent with Index 1. The saved lines still come back as 1 and 2, so the save
    /// numbers them itself.
    /// </summary>
    private static BankStatementItemParamDto Line(string date, string summary, decimal debit = 0, decimal credit = 0, decimal balance = 0)
        => new() { Index = 1, TrackingDateLocal = date, Summary = summary, Debit = debit, Credit = credit, Balance = balance, TrackingCode = "", Description = "" };

    /// <summary>
    /// With linked null, all lines are listed. With true, only lines that are in a discrepancy
    /// link. The result is sorted by Index.
    /// </summary>
    private async Task<List<BankStatementItemDto>> LinesAsync(long statement, bool? linked = null)
        => (await OkAsync(new GetAllBankStatementItemQuery { BankStatementCode = statement, HasBankDiscrepancyLink = linked, PageNo = -1 })).Result.OrderBy(x => x.Index).ToList();

    /// <summary>
    /// Saves statement lines, then saves again from a start date. Lines before that date stay, and
    /// a balance that does not follow from the last kept line is refused.
    /// </summary>
    [Fact]
    public async Task Bank_statement_lines_are_saved_from_a_start_date_and_the_earlier_ones_kept()
    {
        await SignInAsync();
        var statement = await NewBankStatementAsync("108", "Harbor bank");
        // Each balance follows from the one before: 0 + credit 500 = 500, then 500 − debit 200 =
        // 300.
        await OkAsync(new SaveBankStatementItemsCommand { BankStatementCode = statement, Items =
            [Line("1403/02/01", "deposit", credit: 500, balance: 500), Line("1403/03/01", "cheque", debit: 200, balance: 300)] });
        var saved = await LinesAsync(statement);
        Assert.Equal([1L, 2L], saved.Select(x => x.Index));
        Assert.Equal([500m, 300m], saved.Select(x => x.Balance));

        // From 1403/03/01 on the lines are replaced; the earlier line stays and the new one follows its balance and index.
        await OkAsync(new SaveBankStatementItemsCommand { BankStatementCode = statement, StartDateLocal = "1403/03/01", Items =
            [Line("1403/03/05", "transfer", debit: 100, balance: 400)] });
        var resaved = await LinesAsync(statement);
        Assert.Equal(["deposit", "transfer"], resaved.Select(x => x.Summary));
        Assert.Equal(2, resaved[1].Index);

        // From 1403/04/01 on, the last kept balance is 400. A debit of 50 should leave 350, so a
        // balance of 999 fails on the first line sent.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new SaveBankStatementItemsCommand { BankStatementCode = statement, StartDateLocal = "1403/04/01", Items =
            [Line("1403/04/02", "wrong", debit: 50, balance: 999)] }));
        Assert.Contains("ردیف 1 دارای مانده صحیح نمی باشد", refused.Message);
    }

    /// <summary>
    /// A statement with lines cannot be deleted, and its balance at a date comes from its last line
    /// on or before that date. An empty statement can be changed and deleted.
    /// </summary>
    [Fact]
    public async Task A_bank_statement_with_lines_stays_an_empty_one_is_changed_and_deleted_and_its_balance_is_its_last_lines_before_a_date()
    {
        await SignInAsync();
        var statement = await NewBankStatementAsync("111", "Mountain bank");
        await OkAsync(new SaveBankStatementItemsCommand { BankStatementCode = statement, Items =
            [Line("1403/02/01", "deposit", credit: 500, balance: 500), Line("1403/03/01", "cheque", debit: 200, balance: 300)] });
        // ToDate falls after the deposit and before the cheque, so the balance and date are the
        // deposit's: 500 on 1403/02/01.
        var balance = await OkAsync(new GetBankStatementBalanceQuery { Code = statement, ToDate = new DateTime(2024, 5, 1) });
        Assert.Equal(500m, balance.Balance);
        Assert.Equal("1403/02/01", balance.ToDateLocal);
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteBankStatementCommand { Code = statement }));
        Assert.Contains("رکورد انتخابی دارای ثبت گردش بانک است امکان حذف وجود ندارد", refused.Message);

        // The empty statement belongs to its own bank, 112, and has no lines.
        var empty = await OkAsync(new GetBankStatementQuery { Code = await NewBankStatementAsync("112", "Valley bank") });
        var change = new UpdateBankStatementCommand { Code = empty.Code, SubsidiaryAccountCode = 1101, BankDetailAccountCode = empty.BankDetailAccountCode, StartDateLocal = "1403/02/01" };
        await OkAsync(change);
        // 1403/02/01 is stored as 2024-04-20.
        Assert.Equal(new DateTime(2024, 4, 20), (await OkAsync(new GetBankStatementQuery { Code = empty.Code })).StartDate);
        // The same command object is sent again with an empty start date, which the validator
        // refuses.
        change.StartDateLocal = "";
        var invalid = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(change));
        Assert.Contains("تاریخ شروع مغایرت گیری درست وارد نشده است", invalid.Message);
        await OkAsync(new DeleteBankStatementCommand { Code = empty.Code });
        // The empty statement is gone from the list after the delete.
        Assert.DoesNotContain(empty.Code, (await OkAsync(new GetAllBankStatementQuery { PageNo = -1 })).Result.Select(x => x.Code));
    }

    /// <summary>
    /// A one-way link joins statement lines only, and the debit and credit of those lines must be
    /// equal. Linked lines cannot be saved over until the link is deleted.
    /// </summary>
    [Fact]
    public async Task Bank_discrepancy_links_join_balanced_statement_lines_which_stay_until_the_link_is_taken_back()
    {
        await SignInAsync();
        var statement = await NewBankStatementAsync("109", "River bank");
        // A fee of 30 debit takes the balance to −30, and the fee returned as 30 credit brings it
        // back to 0.
        await OkAsync(new SaveBankStatementItemsCommand { BankStatementCode = statement, Items =
            [Line("1403/02/01", "fee", debit: 30, balance: -30), Line("1403/02/02", "fee back", credit: 30, balance: 0)] });
        var lines = (await LinesAsync(statement)).Select(x => x.Code).ToList();

        // One way, the lines' own debit and credit must be equal.
        var unbalanced = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateBankDiscrepancyLinkCommand { BankStatementItemCodes = [lines[0]] }));
        // The first line alone has debit 30 and credit 0, so the link is refused.
        Assert.Contains("جمع مبلغ بدهکار و بستانکار لیست باهم برابر نیست", unbalanced.Message);

        // Both lines together have debit 30 and credit 30, which balance.
        await OkAsync(new CreateBankDiscrepancyLinkCommand { BankStatementItemCodes = lines });
        var linked = await LinesAsync(statement, linked: true);
        Assert.Equal(2, linked.Count);
        // Distinct and then Single checks that both lines carry the same link code.
        var link = Assert.Single(linked.Select(x => x.BankDiscrepancyLinkCode).Distinct())!.Value;

        // Linked lines can't be saved over.
        var locked = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new SaveBankStatementItemsCommand { BankStatementCode = statement, Items =
            [Line("1403/02/01", "fee", debit: 30, balance: -30)] }));
        // Saving the lines again would replace lines that are linked, so the save is refused.
        Assert.Contains("در مغایرت گیری شرکت کرده اند", locked.Message);

        await OkAsync(new DeleteBankDiscrepancyLinkCommand { LinkCodes = [link] });
        // Once the link is deleted, no line is listed as linked.
        Assert.Empty(await LinesAsync(statement, linked: true));
    }

    /// <summary>
    /// Groups three documents into reference documents one per day. It sums them, confirms one, and
    /// shows that the delete waits until that confirmation is taken back.
    /// </summary>
    [Fact]
    public async Task Reference_documents_gather_documents_a_day_and_are_confirmed_and_deleted()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        await OkAsync(Document(50, 100, new DateTime(2024, 9, 1)));
        await OkAsync(Document(51, 200, new DateTime(2024, 9, 1)));
        await OkAsync(Document(52, 300, new DateTime(2024, 9, 2)));

        // Documents 50 and 51 share a day and 52 is on the next day, so OneInDay makes two
        // reference documents.
        await OkAsync(new CreateReferenceDocumentCommand { DocumentNumbers = [50, 51, 52], Summary = "September", SaveType = ReferenceDocumentSaveType.OneInDay });
        var references = (await OkAsync(new GetAllReferenceDocumentQuery { PageNo = -1 })).Result.Where(x => x.Summary == "September").OrderBy(x => x.Date).ToList();
        Assert.Equal([2, 1], references.Select(x => x.DocumentCount));
        // Sorted by date: the first day holds two documents, 100 + 200 = 300, and the second day
        // one document of 300.
        Assert.Equal([300m, 300m], references.Select(x => x.SumDebit));
        // The footer covers every reference document, 300 + 300 = 600. This holds because the
        // other reference test deletes everything it makes.
        Assert.Equal(600m, (await OkAsync(new GetReferenceDocumentActionQuery { ActionFooter = "SumDebit=SUM,SumCredit=SUM" })).SumCredit);

        // A confirmed reference document stays; once its confirmation is taken back it goes, and its documents are free again.
        await OkAsync(new ChangeReferenceDocumentStateCommand { Codes = [references[0].Code], State = true });
        // Both codes are sent, and the one confirmed reference document is enough to block the
        // whole delete.
        var confirmed = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteReferenceDocumentCommand { Codes = references.Select(x => x.Code).ToList() }));
        Assert.Contains("تعدادی از اسناد مرجع تایید شده اند امکان حذف وجود ندارد", confirmed.Message);
        // ConfirmationState false takes the confirmation back.
        await OkAsync(new ConfirmReferenceDocumentCommand { Codes = [references[0].Code], ConfirmationState = false });
        await OkAsync(new DeleteReferenceDocumentCommand { Codes = references.Select(x => x.Code).ToList() });
        Assert.Empty((await OkAsync(new GetAllReferenceDocumentQuery { PageNo = -1 })).Result);
        // No document still carries a CodeSanadMarja, so deleting the reference documents releases
        // their documents.
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM TblSanad WHERE CodeSanadMarja IS NOT NULL"));

        var none = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateReferenceDocumentCommand { DocumentNumbers = [], Summary = "empty", SaveType = ReferenceDocumentSaveType.AllInOne }));
        // An empty DocumentNumbers list is refused.
        Assert.Contains("هیچ سندی انتخاب نشده است", none.Message);
    }

    /// <summary>
    /// Checks the date a reference document takes: the first or last document's date, one per
    /// month, or a manual date, which must be inside the fiscal year.
    /// </summary>
    [Fact]
    public async Task A_reference_document_of_all_or_of_a_month_takes_the_first_or_last_documents_date_or_a_manual_one_inside_the_year()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        await OkAsync(Document(70, 10, new DateTime(2024, 11, 1)));
        // Documents 70 and 71 are in the same month of 1403, on different days.
        await OkAsync(Document(71, 20, new DateTime(2024, 11, 20)));
        // Each pass makes, checks and deletes its own "November" reference document, so Single
        // finds only that pass's one.
        foreach (var (dateType, date) in new[] { (ReferenceDocumentDateType.FirstDoc, new DateTime(2024, 11, 1)), (ReferenceDocumentDateType.LastDoc, new DateTime(2024, 11, 20)) })
        {
            await OkAsync(new CreateReferenceDocumentCommand { DocumentNumbers = [70, 71], Summary = "November", SaveType = ReferenceDocumentSaveType.AllInOne, DateType = dateType });
            var reference = Assert.Single((await OkAsync(new GetAllReferenceDocumentQuery { PageNo = -1 })).Result, x => x.Summary == "November");
            Assert.Equal(date, reference.Date);
            Assert.Equal(2, reference.DocumentCount);
            await OkAsync(new DeleteReferenceDocumentCommand { Codes = [reference.Code] });
        }
        // Both documents are of 1403/08: one reference document for the month.
        await OkAsync(new CreateReferenceDocumentCommand { DocumentNumbers = [70, 71], Summary = "Aban", SaveType = ReferenceDocumentSaveType.OneInMonth, DateType = ReferenceDocumentDateType.FirstDoc });
        var month = Assert.Single((await OkAsync(new GetAllReferenceDocumentQuery { PageNo = -1 })).Result, x => x.Summary == "Aban");
        // OneInMonth with FirstDoc gives one reference document for both documents, dated on
        // document 70's day.
        Assert.Equal((2, new DateTime(2024, 11, 1)), (month.DocumentCount, month.Date!.Value));
        await OkAsync(new DeleteReferenceDocumentCommand { Codes = [month.Code] });

        // 1404/05/01 is outside fiscal year 1403, so the manual date is refused.
        var outside = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateReferenceDocumentCommand
            { DocumentNumbers = [70, 71], Summary = "November", SaveType = ReferenceDocumentSaveType.AllInOne, DateType = ReferenceDocumentDateType.ManualDate, DateLocal = "1404/05/01" }));
        Assert.Contains("تاریخ سند در محدوده سال مالی نمی باشد", outside.Message);
    }

    /// <summary>
    /// Posts one document with three detail-account articles on 1104. It checks each account's
    /// turnover and balance, the footer totals, and that none is listed when only certain documents
    /// count.
    /// </summary>
    [Fact]
    public async Task Detail_account_turnover_sums_each_detail_accounts_articles_and_its_footer_totals_them()
    {
        await SignInAsync();
        await EnsureDocumentsAsync();
        // Group 110 gets code 990110. Reza and Mina are its accounts, and 1104 is linked to the
        // group.
        var customers = await OkAsync(new CreateDetailAccountGroupCommand { Id = "110", Name = "Customers", Level = DetailAccountLevel.D });
        var reza = await OkAsync(new CreateDetailAccountCommand { GroupCode = customers.Code, Name = "Reza", CurrencyTypeCode = 1 });
        var mina = await OkAsync(new CreateDetailAccountCommand { GroupCode = customers.Code, Name = "Mina", CurrencyTypeCode = 1 });
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 1104, LedgerAccountCode = 11, Name = "Receivables", DetailAccountGroupCodes = [customers.Code] });
        var sale = Document(60, 450, new DateTime(2024, 10, 1));
        // Builds a 1104 article for the given detail account. Index, debit and credit are passed
        // in.
        DocumentItemParamDto Article(int index, long detail, decimal debit, decimal credit) => new()
            { Index = index, Summary = "sale", Debit = debit, Credit = credit, CurrencyTypeCode = 1, Account = new AccountParamDto { SubsidiaryCode = 1104, DetailCode = detail } };
        // Debits are 300 + 200 = 500. Credits are Mina's 50 plus the helper's 2101 line of 450 =
        // 500, so the document balances.
        sale.Items = [Article(1, reza.Code, 300, 0), Article(2, mina.Code, 200, 0), Article(3, mina.Code, 0, 50), sale.Items.Last()];
        await OkAsync(sale);

        // The document's own day bounds both ends (1403/07/10 is 2024-10-01).
        var query = new GetDetailAccountTurnoverQuery { Level = DetailAccountLevel.Detail, Types = [AccDocumentType.Normal], FromNumber = 60, ToNumber = 60, FromDateLocal = "1403/07/10", ToDateLocal = "1403/07/10", HasTurnover = true, PageNo = -1 };
        // HasTurnover keeps only accounts with turnover in document 60, which are Mina and Reza.
        var rows = (await OkAsync(query)).Result.ToDictionary(x => x.Name);
        Assert.Equal(["Mina", "Reza"], rows.Keys.Order());
        Assert.Equal(300m, rows["Reza"].DebitBalance);
        Assert.Equal(50m, rows["Mina"].CreditTurnover);
        // Mina has debit 200 and credit 50, which leaves a debit balance of 150.
        Assert.Equal(150m, rows["Mina"].DebitBalance);
        Assert.Equal("Customers", rows["Mina"].GroupName);
        var footer = await OkAsync(new GetDetailAccountTurnoverActionQuery { ActionFooter = "DebitTurnover=SUM,CreditTurnover=SUM", Level = DetailAccountLevel.Detail, Types = [AccDocumentType.Normal], FromNumber = 60, ToNumber = 60, HasTurnover = true });
        // The footer adds 300 + 200 = 500 of debit. The only credit counted is Mina's 50, because
        // the 2101 line has no detail account.
        Assert.Equal(500m, footer.DebitTurnover);
        Assert.Equal(50m, footer.CreditTurnover);
        // The balance over all documents for 1104 and Mina is also 150, since document 60 is her
        // only article.
        Assert.Equal(150m, await OkAsync(new GetAccountBalanceQuery { Account = new AccountParamDto { SubsidiaryCode = 1104, DetailCode = mina.Code } }));

        // Only certain documents: document 60 is temporary, so no detail account has turnover.
        query.States = [DocumentStateTurnover.Certain];
        // The same query object is sent again, now with States set. Document 60 is Temp, so the
        // result is empty.
        Assert.Empty((await OkAsync(query)).Result);
    }

    /// <summary>
    /// The monthly and weekly dashboard queries return a row for every month and every weekday,
    /// even where there is nothing to average.
    /// </summary>
    [Fact]
    public async Task Dashboard_charts_give_each_month_and_weekday_of_the_year()
    {
        await SignInAsync();
        var months = (await OkAsync(new GetAverageTableTimeDashboardQuery { Type = OrderingTimeType.Monthly })).ToList();
        // Twelve rows come back, and Assert.All requires each one to have a name.
        Assert.Equal(12, months.Count);
        Assert.All(months, x => Assert.False(string.IsNullOrEmpty(x.Name)));
        var days = (await OkAsync(new GetAverageCourierAssignTimeDashboardQuery { Type = OrderingTimeType.Weekly })).ToList();
        // Weekdays are coded "1" to "7" in order.
        Assert.Equal(["1", "2", "3", "4", "5", "6", "7"], days.Select(x => x.Code));
        // Every weekday's average is 0 minutes.
        Assert.All(days, x => Assert.Equal(0, x.AvgMinutes));
    }
}
