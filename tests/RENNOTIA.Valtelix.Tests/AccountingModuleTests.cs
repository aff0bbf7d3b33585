using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;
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
    /// (group 1 digit, ledger 2, subsidiary 4, detail group 3, detail 5).
    /// </summary>
    private async Task SignInAsync()
    {
        (await SignedIn.CreateClientAsync(_program)).Dispose();
        var login = _program.LoginInfo!;
        login.GroupAccountLength = 1;
        login.LedgerAccountLength = 2;
        login.SubsidiaryAccountLength = 4;
        login.DetailAccountGroupLength = 3;
        login.DetailAccountLength = 5;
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
        await OkAsync(new CreateGroupAccountCommand { Code = 2, Name = "Liabilities", LatinName = "Liab" });
        await OkAsync(new CreateLedgerAccountCommand { Code = 21, GroupAccountCode = 2, Name = "Payables" });
        await OkAsync(new CreateSubsidiaryAccountCommand { Code = 2101, LedgerAccountCode = 21, Name = "Suppliers", DetailAccountGroupCodes = [] });

        var groups = (await OkAsync(new GetAllGroupAccountQuery { PageNo = -1 })).Result.ToDictionary(x => x.Code);
        Assert.Equal("Liabilities", groups[2].Name);
        Assert.Equal(1, groups[1].ChildCount);
        Assert.Equal("Liab", (await OkAsync(new GetGroupAccountQuery { Code = 2 })).LatinName);

        var ledgers = (await OkAsync(new GetAllLedgerAccountQuery { GroupCode = 2, PageNo = -1 })).Result;
        Assert.Equal(21, Assert.Single(ledgers).Code);

        var subsidiaries = (await OkAsync(new GetAllSubsidiaryAccountQuery { PageNo = -1 })).Result.Select(x => x.Code).ToList();
        Assert.Contains(1101L, subsidiaries);
        Assert.Contains(2101L, subsidiaries);

        // The validator: a ledger whose code does not start with its group's code.
        var refused = await Assert.ThrowsAsync<ValidationException>(() =>
            _program.SendAsync(new CreateLedgerAccountCommand { Code = 31, GroupAccountCode = 2, Name = "Wrong" }));
        Assert.Contains("کد حساب کل باید با کد گروه مرتبط با آن شروع شود", refused.Message);
    }
}
