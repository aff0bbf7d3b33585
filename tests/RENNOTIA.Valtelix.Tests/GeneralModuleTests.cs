/*
 * Runs the General module's commands and queries through StandInProgram.SendAsync and checks what
 * they leave behind, both through the module's own queries and through SQL read back with
 * QueryAsync. Each test signs in first: most use SignedIn.CreateClientAsync under a using
 * declaration, and those that make accounts and documents use SignedIn.SignInWithChartCodingAsync.
 * Either way the sign-in fills LoginInfo, and every later request runs under it. Rows that no
 * command here makes, such as roles, limits, branch links, auto-print settings and report
 * definitions, are written with ExecuteAsync before the requests that read them. xUnit hands every
 * test of the class the same StandInProgram instance, so most list checks narrow the results to
 * the rows the test itself made.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Enums.General.Bulletin;
using RENNOTIA.Valtelix.Application.Enums.General.Sms;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.General.Alarm.Commands;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.General.DashBoard.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;
using RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;
using RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Branch.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Branch.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Bulletin.Queries;
using RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Commands;
using RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Commands;
using RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Commands;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;
using RENNOTIA.Valtelix.Application.Features.General.EmailCenter.Commands;
using RENNOTIA.Valtelix.Application.Features.General.EmailCenter.Queries;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Report.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Role.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Sms.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Sms.Queries;
using RENNOTIA.Valtelix.Application.Features.General.SmsTemplate.Queries;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using RENNOTIA.Valtelix.Application.Features.General.User.Queries;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;
using RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Domain.Enums;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application.Models;
using Utils;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The General module's jobs through the started program: requests with no route go through its
/// IMediator in a signed-in scope.
/// </summary>
public class GeneralModuleTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// The one StandInProgram that xUnit makes for this class and passes to every test, so
    /// LoginInfo and the data written stay shared across tests.
    /// </summary>
    private readonly StandInProgram _program;

    public GeneralModuleTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Codes come back as the Data of each create command, and later queries and deletes take them
    /// as Code.
    /// </summary>
    [Fact]
    public async Task Currency_types_are_made_listed_and_deleted()
    {
        // The using declaration disposes the signed-in client when the method ends. The requests
        // below go through _program and not through that client, so only the sign-in it performs
        // matters.
        using var _ = await SignedIn.CreateClientAsync(_program);
        var dollar = (await _program.SendAsync(new CreateCurrencyTypeCommand { Name = "Dollar", DecimalCount = 2, Summary = "US" })).Data;
        var euro = (await _program.SendAsync(new CreateCurrencyTypeCommand { Name = "Euro", DecimalCount = 2 })).Data;
        // Two creates must give two distinct codes, or the reads and the delete below would hit
        // the same row.
        Assert.NotEqual(dollar, euro);

        // Filter and Sort are passed as SQL text. 'WHERE 1=1' keeps every row, and only Contains
        // is checked, so currencies made by other tests do not change the outcome.
        var list = (await _program.SendAsync(new GetListCurrencyTypeQuery { Filter = "WHERE 1=1", Sort = "Code", PageNo = 1 })).Data.Result.Select(c => c.Name).ToList();
        Assert.Contains("Dollar", list);
        Assert.Contains("Euro", list);
        // Only the first currency was given a Summary, so reading it back by code shows the create
        // stored it.
        Assert.Equal("US", (await _program.SendAsync(new GetCurrencyTypeQuery { Code = dollar })).Data.Summary);

        await _program.SendAsync(new DeleteCurrencyTypeCommand { Code = euro });
        // After the delete, the single-item query is expected to answer with null Data rather than
        // throw.
        Assert.Null((await _program.SendAsync(new GetCurrencyTypeQuery { Code = euro })).Data);

        // A second base currency is refused while the company has one.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCurrencyTypeCommand { Name = "Gold", IsBase = true }));
    }

    [Fact]
    public async Task Currency_rates_are_made_and_read_by_date()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // A currency made only for this test, so the rate list below can be narrowed to its rates
        // by CurrencyTypeCode.
        var pound = (await _program.SendAsync(new CreateCurrencyTypeCommand { Name = "Pound", DecimalCount = 2 })).Data;
        // Two rates from the starts of two months in a row: 500 from the earlier start and 600
        // from the later one.
        await _program.SendAsync(new CreateCurrencyRateCommand { CurrencyTypeCode = pound, Rate = 500, FromDate = new DateTime(2025, 1, 1) });
        await _program.SendAsync(new CreateCurrencyRateCommand { CurrencyTypeCode = pound, Rate = 600, FromDate = new DateTime(2025, 2, 1) });

        // Filtering by this test's currency code leaves exactly the two rates made just above.
        var rates = (await _program.SendAsync(new GetAllCurrencyRateQuery { Filter = "WHERE 1=1", Sort = "Code", PageNo = 1 })).Data.Result.Where(r => r.CurrencyTypeCode == pound).ToList();
        Assert.Equal(2, rates.Count);
        // The date asked lies after the first start and before the second, so only the first rate
        // is in force then. The expected answer is 500, not 600.
        var january = (await _program.SendAsync(new GetCurrencyRateByDateQuery { CurrencyTypeCode = pound, Date = new DateTime(2025, 1, 20) })).Data;
        Assert.Equal(500m, january.Rate);

        // A currency with rates is not deleted, and a rate needs its currency.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteCurrencyTypeCommand { Code = pound }));
        // CurrencyTypeCode is not set here, so it keeps its default value, and the command is
        // expected to fail validation.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCurrencyRateCommand { Rate = 1, FromDate = DateTime.Today }));
    }

    [Fact]
    public async Task Key_values_are_written_and_read_back_by_section()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // Three writes to one key. The first and third carry no Section, and the second names the
        // Shop section.
        await _program.SendAsync(new SetKeyValueCommand { Key = "Theme", Value = "dark" });
        await _program.SendAsync(new SetKeyValueCommand { Key = "Theme", Value = "light", Section = "Shop" });
        await _program.SendAsync(new SetKeyValueCommand { Key = "Theme", Value = "blue" });

        // Read with no section, the key gives the last value written without one, blue. The third
        // write therefore replaced the first instead of being ignored.
        Assert.Equal("blue", (await _program.SendAsync(new GetKeyValueQuery { Key = "Theme" })).Data);
        // The query names the section in its Description property. The Shop row keeps its own
        // value, so the two sections are stored apart.
        Assert.Equal("light", (await _program.SendAsync(new GetKeyValueQuery { Key = "Theme", Description = "Shop" })).Data);
        // A raw check of the table: rows written without a Section are stored with Tozihat
        // 'Public', and exactly one such row exists. The third write overwrote the first instead
        // of adding a second row.
        Assert.Single(await _program.QueryAsync<string>("SELECT Value_ FROM KeyValue WHERE Key_ = 'Theme' AND Tozihat = 'Public'"));
    }

    [Fact]
    public async Task Roles_are_listed_checked_and_deleted()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // Roles and their limits are made by the desktop program: no command of this one makes them.
        await _program.ExecuteAsync(@"INSERT INTO Gn_Rols (Code, Name, IsWebRol) VALUES (11, N'Cashier', 1), (12, N'Clerk', 1), (13, N'Desktop', 0);
INSERT INTO Gn_RolLimits (CodeRol, FormName, ItemName, TypeCode) VALUES (12, N'N_Web_Sl_ListGheymat', N'-1', 1)");

        // The list is expected to hold only roles with IsWebRol set. The two inserted with 1
        // appear, and the one inserted with 0 does not.
        var roles = (await _program.SendAsync(new GetAllRoleQuery())).Data.Select(r => r.Name).ToList();
        Assert.Contains("Cashier", roles);
        Assert.Contains("Clerk", roles);
        Assert.DoesNotContain("Desktop", roles);

        // The admin user has no limits.
        Assert.True((await _program.SendAsync(new CheckRoleFormLimitQuery { FormId = "N_Web_Sl_ListGheymat" })).Data);

        // Role 11 is held by no user, so the delete goes through. The list read again no longer
        // names it.
        await _program.SendAsync(new DeleteRoleCommand { Code = 11 });
        Assert.DoesNotContain("Cashier", (await _program.SendAsync(new GetAllRoleQuery())).Data.Select(r => r.Name));
        // Code 99 was never inserted, so deleting it is expected to fail validation rather than do
        // nothing.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteRoleCommand { Code = 99 }));
    }

    [Fact]
    public async Task Role_form_limit_stops_a_user_whose_role_holds_the_form()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // Role 21 gets two limits. One has ItemName -1 and TypeCode 1 on the price-list form; the
        // other has ItemName Save and TypeCode 3 on another form.
        await _program.ExecuteAsync(@"INSERT INTO Gn_Rols (Code, Name, IsWebRol) VALUES (21, N'Seller', 1);
INSERT INTO Gn_RolLimits (CodeRol, FormName, ItemName, TypeCode) VALUES (21, N'N_Web_Sl_ListGheymat', N'-1', 1), (21, N'N_Web_Other', N'Save', 3)");
        // The new user holds role 21 through Roles, and CorrespondentCode 1 ties the user to an
        // existing correspondent. Data is the new user's code.
        var seller = (await _program.SendAsync(new CreateUserCommand { Name = "seller", Password = "1", CorrespondentCode = 1, IsActive = true, Roles = new long[] { 21 } })).Data;

        // The session is switched to the new user by writing LoginInfo directly, since later
        // requests read the user's code and admin flag from it.
        _program.LoginInfo!.UserCode = seller;
        // IsAdminUser must be cleared too. The role test above expects the admin to pass this same
        // check, so leaving it set would hide the limit.
        _program.LoginInfo.IsAdminUser = false;
        // The finally block signs in again and at once disposes the client it gets back. This puts
        // the admin's LoginInfo back even when an assertion inside fails, so the delete after it
        // and the tests that follow run as the admin again.
        try
        {
            // False means the form is closed to this user, because a limit with ItemName -1 on the
            // user's role names the form.
            Assert.False((await _program.SendAsync(new CheckRoleFormLimitQuery { FormId = "N_Web_Sl_ListGheymat" })).Data);
            // A button limit does not close the whole form.
            Assert.True((await _program.SendAsync(new CheckRoleFormLimitQuery { FormId = "N_Web_Other" })).Data);
        }
        finally
        {
            (await SignedIn.CreateClientAsync(_program)).Dispose();
        }

        // A role a user holds is not deleted.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteRoleCommand { Code = 21 }));
    }

    [Fact]
    public async Task Users_are_made_listed_and_deleted_with_their_links()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // Role 31 is written directly, as no command makes roles, so the first user can be linked
        // to it.
        await _program.ExecuteAsync("INSERT INTO Gn_Rols (Code, Name, IsWebRol) VALUES (31, N'Stock', 1)");
        // The first user gets a mobile number and role 31; the second gets neither. Data is each
        // new user's code.
        var ali = (await _program.SendAsync(new CreateUserCommand { Name = "ali", Password = "1", CorrespondentCode = 1, IsActive = true, MobileNo = "09121234567", Roles = new long[] { 31 } })).Data;
        var reza = (await _program.SendAsync(new CreateUserCommand { Name = "reza", Password = "2", CorrespondentCode = 1, IsActive = true })).Data;

        // Only Contains is checked, so users made by other tests in the shared program do not
        // change the outcome.
        var names = (await _program.SendAsync(new GetAllUserQuery { Filter = "WHERE 1=1", Sort = "Code", PageNo = 1 })).Data.Result.Select(u => u.Name).ToList();
        Assert.Contains("ali", names);
        Assert.Contains("reza", names);

        // Deleting the first user is expected to remove its LUsers row and also its Gn_RolsUsers
        // link to role 31. The second user's row must stay.
        await _program.SendAsync(new DeleteUserCommand { Code = ali });
        Assert.Empty(await _program.QueryAsync<int>("SELECT UserCode FROM LUsers WHERE UserCode = @Code", new { Code = ali }));
        Assert.Empty(await _program.QueryAsync<int>("SELECT CodeUser FROM Gn_RolsUsers WHERE CodeUser = @Code", new { Code = ali }));
        Assert.Single(await _program.QueryAsync<int>("SELECT UserCode FROM LUsers WHERE UserCode = @Code", new { Code = reza }));

        // A name already taken is refused.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateUserCommand { Name = "reza", Password = "3", CorrespondentCode = 1 }));
    }

    [Fact]
    public async Task Branches_are_made_updated_and_the_default_one_read()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // Two active branches; Data is each new branch's code.
        var north = (await _program.SendAsync(new CreateBranchCommand { Name = "North", IsActive = true })).Data;
        var south = (await _program.SendAsync(new CreateBranchCommand { Name = "South", IsActive = true })).Data;
        // Branch codes are expected to be given in sequence: the second is the first plus one.
        Assert.Equal(north + 1, south);
        // The update renames the second branch and sets it inactive. The name read below must be
        // the new one.
        await _program.SendAsync(new UpdateBranchCommand { Code = south, Name = "South side", IsActive = false });

        // A user's default branch is set by the desktop program.
        await _program.ExecuteAsync("INSERT INTO Gn_ShobehUsers (CodeShobeh, CodeUser, IsDefault) VALUES (@North, 1, 0), (@South, 1, 1)", new { North = north, South = south });
        // User 1 is linked to both branches, with IsDefault set on the second only. The current
        // branch is therefore expected to be the second, even though it is now inactive.
        var current = (await _program.SendAsync(new GetCurrentBranchQuery { UserCode = 1, DatabaseName = "ValtelixPlus" })).Data;
        Assert.Equal(south, current.Code);
        // The name comes from the update above, not from the create, so the query reads the
        // branch's present row.
        Assert.Equal("South side", current.Name);

        // The first branch still has its link row to user 1, and the delete is still expected to
        // succeed and remove the GN_Shobeh row.
        await _program.SendAsync(new DeleteBranchCommand { Code = north });
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM GN_Shobeh WHERE Code = @Code", new { Code = north }));
    }

    [Fact]
    public async Task Correspondent_groups_are_made_with_their_users_and_deleted()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // User 1 is linked to the first group, and the second group gets an empty Users array.
        var buyers = (await _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Buyers", Summary = "retail", IsAllUserCredit = false, Users = new[] { 1 } })).Data;
        var sellers = (await _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Sellers", Users = Array.Empty<int>() })).Data;

        var all = (await _program.SendAsync(new GetAllCorrespondentGroupQuery { Filter = "WHERE 1=1", Sort = "Code", PageNo = 1 })).Data;
        // The names are narrowed to the two made here, so other tests' groups do not count.
        // Assert.Equal on a sequence also checks the order, and the list is sorted by Code, so the
        // first group made comes first.
        Assert.Equal(new[] { "Buyers", "Sellers" }, all.Result.Select(g => g.Name).Where(n => n is "Buyers" or "Sellers"));
        var detail = (await _program.SendAsync(new GetCorrespondentGroupQuery { Code = buyers })).Data;
        // The one user linked to the first group is read back by name as admin, the account this
        // program signs in with.
        Assert.Equal("admin", Assert.Single(detail.Users).Name);

        // Updating with an empty Users array is expected to drop the existing link to user 1, not
        // keep it.
        await _program.SendAsync(new UpdateCorrespondentGroupCommand { Code = buyers, Name = "Buyers", Users = Array.Empty<int>() });
        Assert.Empty((await _program.SendAsync(new GetCorrespondentGroupQuery { Code = buyers })).Data.Users);

        // A group holding a correspondent is not deleted; an empty one is.
        await _program.SendAsync(new CreateAudienceCommand { FirstName = "Reza", LastName = "", GroupCode = sellers, IsActive = true });
        // The audience made just above sits in the second group, so deleting that group fails
        // validation. The first group, now empty, is deleted, and its Th_TarafHGroups row is gone.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteCorrespondentGroupCommand { Code = sellers }));
        await _program.SendAsync(new DeleteCorrespondentGroupCommand { Code = buyers });
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM Th_TarafHGroups WHERE Code = @Code", new { Code = buyers }));
        // A deleted group takes its user links along, so a group made next under its code has none.
        var guests = (await _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Guests", Users = new[] { 1 } })).Data;
        // The group made just before this delete is linked to user 1, so this delete must take
        // that link along.
        await _program.SendAsync(new DeleteCorrespondentGroupCommand { Code = guests });
        var hosts = (await _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Hosts", Users = Array.Empty<int>() })).Data;
        // Equal codes show that the code freed by the delete is given out again. The empty Users
        // on the new group then prove the old group's link to user 1 went away with the delete.
        Assert.Equal(guests, hosts);
        Assert.Empty((await _program.SendAsync(new GetCorrespondentGroupQuery { Code = hosts })).Data.Users);

        // A name already taken is refused.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Sellers", Users = Array.Empty<int>() }));
    }

    [Fact]
    public async Task Bulletins_are_made_and_only_the_valid_ones_listed_as_valid()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // The first bulletin's ToDateLocal lies far ahead, in the same local-calendar form as
        // FromDateLocal, while the second one's lies in the past. Both are active and have the
        // same daily hours.
        var current = (await _program.SendAsync(new CreateBulletinCommand { Name = "Holiday", Body = "Closed on Friday", FromDateLocal = "1400/01/01", ToDateLocal = "1499/12/29", FromTime = "08:00", ToTime = "18:00", IsActive = true, FileName = "" })).Data;
        var old = (await _program.SendAsync(new CreateBulletinCommand { Name = "Old news", Body = "Past", FromDateLocal = "1400/01/01", ToDateLocal = "1400/12/29", FromTime = "08:00", ToTime = "18:00", IsActive = true, FileName = "" })).Data;

        // BulletinValidationState.All lists bulletins whatever their dates, so both appear.
        var all = (await _program.SendAsync(new GetAllBulletinQuery { ValidationState = BulletinValidationState.All })).Data.Result.Select(b => b.Name).ToList();
        Assert.Contains("Holiday", all);
        Assert.Contains("Old news", all);
        var valid = (await _program.SendAsync(new GetAllBulletinQuery { ValidationState = BulletinValidationState.Valid })).Data.Result.Select(b => b.Name).ToList();
        // Valid keeps only bulletins in force now, and the whole list is compared. The first
        // bulletin is therefore expected to be the only valid one.
        Assert.Equal(new[] { "Holiday" }, valid);

        // The update repeats every field and changes only Body, so the read below shows whether
        // the change was stored.
        await _program.SendAsync(new UpdateBulletinCommand { Code = current, Name = "Holiday", Body = "Closed on Saturday", FromDateLocal = "1400/01/01", ToDateLocal = "1499/12/29", FromTime = "08:00", ToTime = "18:00", IsActive = true, FileName = "" });
        Assert.Equal("Closed on Saturday", (await _program.SendAsync(new GetBulletinQuery { Code = current })).Data.Body);

        await _program.SendAsync(new DeleteBulletinCommand { Code = old });
        // As with the other single-item queries here, a deleted bulletin is expected to come back
        // as null Data.
        Assert.Null((await _program.SendAsync(new GetBulletinQuery { Code = old })).Data);

        // Every other field is set and only Name is empty, so the failure shows that a name is
        // required.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateBulletinCommand { Name = "", Body = "x", FromDateLocal = "1400/01/01", ToDateLocal = "1400/01/02", FromTime = "08:00", ToTime = "09:00", FileName = "" }));
    }

    [Fact]
    public async Task Message_templates_are_exported_to_excel()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // Two templates, each with an e in its title, so the LIKE filter below matches both of
        // them.
        await _program.SendAsync(new CreateSmsTemplateCommand { Title = "Welcome", Message = "Hello {Name}", EventCode = 1 });
        await _program.SendAsync(new CreateSmsTemplateCommand { Title = "Reminder", Message = "Your invoice is due", EventCode = 2 });

        // Filter and Sort are SQL fragments, and Columns is a comma-separated list of the fields
        // to export. Data is expected to be the path of the written file, under temp_attachment/.
        var file = (await _program.SendAsync(new GetExcelSmsTemplateQuery { Filter = "WHERE Title LIKE N'%e%'", Sort = "Code", Columns = "Code,Title,Message" })).Data;
        Assert.Contains("temp_attachment/", file);
    }

    [Fact]
    public async Task User_tasks_are_made_with_their_alarm_listed_switched_and_deleted()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // The template code comes back as a long and is cast to int where a task's message refers
        // to it.
        var template = (await _program.SendAsync(new CreateSmsTemplateCommand { Title = "Birthday", Message = "Happy birthday", EventCode = 3 })).Data;
        // Builds a weekly scheduled task on Saturday and Monday that sends the template. Only the
        // name differs between calls, and the later update reuses the Trigger from one of them.
        CreateUserTaskCommand NewTask(string name) => new()
        {
            Name = name,
            IsActive = true,
            Trigger = new UserTaskTriggerParamDto
            {
                Type = UserTaskTriggerType.Specificscheduler,
                Schedule = new UserTaskScheduleParamDto { Cycle = CycleType.Weekly, CycleWeek = new List<WeekDays> { WeekDays.Saturday, WeekDays.Monday } },
            },
            Message = new UserTaskMessageParamDto { SmsTemplateCode = (int)template, SendType = 1, TimeType = UserTaskTimeType.Day, ValueType = 1 },
            FromDateLocal = "1400/01/01",
            FromTime = "08:00",
        };
        var greet = (await _program.SendAsync(NewTask("Greet"))).Data;
        var remind = (await _program.SendAsync(NewTask("Remind"))).Data;

        // TiggerType, spelled as declared, narrows the list to scheduled tasks. The names are
        // sorted, so the check does not depend on the list's order.
        var tasks = (await _program.SendAsync(new GetAllUserTaskQuery { TiggerType = UserTaskTriggerType.Specificscheduler })).Data.Result.ToList();
        Assert.Equal(new[] { "Greet", "Remind" }, tasks.Select(t => t.Name).OrderBy(n => n));
        var one = (await _program.SendAsync(new GetUserTaskQuery { Code = (int)greet })).Data;
        // The chosen week days are expected to come back as a seven-character string, with 1 at
        // two places for the two days chosen and 0 elsewhere.
        Assert.Equal("0101000", one.WeekDaysStr);
        // The task's read model carries its template's name through SmsTemplateCode, and that name
        // is the template's Title.
        Assert.Equal("Birthday", one.SmsTemplateName);

        // Saved with a report in place of its message, the task now sends the report.
        await _program.SendAsync(new UpdateUserTaskCommand { Code = (int)greet, Name = "Greet", IsActive = true, Trigger = NewTask("").Trigger, Report = new UserTaskReportParamDto { ReportCode = "12", ReportParameters = "" }, FromDateLocal = "1400/01/01", FromTime = "08:00" });
        // The update gives a Report and no Message, and ActionType is expected to switch to
        // Report.
        Assert.Equal(UserTaskActionType.Report, (await _program.SendAsync(new GetUserTaskQuery { Code = (int)greet })).Data.ActionType);

        // ChangeStateUserTaskCommand changes only IsActive, so the other task is expected to read
        // back as inactive and be otherwise as made.
        await _program.SendAsync(new ChangeStateUserTaskCommand { Code = (int)remind, IsActive = false });
        Assert.False((await _program.SendAsync(new GetUserTaskQuery { Code = (int)remind })).Data.IsActive);

        // Expiring a task's alarm ends its schedule now.
        await _program.SendAsync(new ExpireAlarmCommand { Code = one.AlarmCode });
        // The end of the task's schedule is expected to be the present moment. Its local end
        // date-time therefore starts with today's date in the GetSystemDate form.
        Assert.StartsWith(DateTime.Now.GetSystemDate(), (await _program.SendAsync(new GetUserTaskQuery { Code = (int)greet })).Data.ToDateTimeLocal);

        var alarm = one.AlarmCode;
        await _program.SendAsync(new DeleteUserTaskCommand { Code = (int)greet });
        // Deleting the task is expected to delete its Gn_Alarm row as well. The alarm code was
        // read from the task before the delete.
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM Gn_Alarm WHERE Code = @Code", new { Code = alarm }));

        // A task with an empty name, and otherwise the same as the two made above, is expected to
        // fail validation.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(NewTask("")));
    }

    [Fact]
    public async Task An_event_task_messages_only_the_records_whose_amount_lies_between_its_two_values()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        var template = (await _program.SendAsync(new CreateSmsTemplateCommand { Title = "Receipt", Message = "Received", EventCode = 3 })).Data;
        // The first condition names a field the records don't carry, so it is left out.
        await _program.SendAsync(new CreateUserTaskCommand { Name = "Mid receipts", IsActive = true, FromDateLocal = "1400/01/01", FromTime = "08:00",
            Trigger = new UserTaskTriggerParamDto { Type = UserTaskTriggerType.AfterTreasuryReceipt }, Message = new UserTaskMessageParamDto { SmsTemplateCode = (int)template, SendType = 1 },
            ConditionsNew = [new() { FieldName = "Discount", FieldType = UserTaskFieldType.Mablagh, Operator = ConditionOperator.Equal, OperandValue1 = "0" },
                new() { FieldName = "Amount", FieldType = UserTaskFieldType.Mablagh, Operator = ConditionOperator.Between, OperandValue1 = "1000", OperandValue2 = "5000" }] });

        // Each record is a dictionary from field name to value. It holds the amount that the
        // Between condition tests and the mobile number the message goes to, and no Discount key.
        Dictionary<string, object> Receipt(decimal amount, string mobile) => new() { ["Amount"] = amount, ["CorrespondentMobileNo"] = mobile };
        // Of the two receipts, only the one of 3000 lies between 1000 and 5000. The one of 9000 is
        // above that range, so exactly one message is expected.
        await _program.SendAsync(new ExecuteOnEventUserTaskCommand { TriggerType = UserTaskTriggerType.AfterTreasuryReceipt, RobotModel = [Receipt(3000, "09120000031"), Receipt(9000, "09120000032")] });

        // Pending messages are narrowed by the mobile prefix shared by this test's two receipts,
        // so messages from other tests are left out.
        var messaged = (await _program.SendAsync(new GetAllSmsQuery { State = SmsState.Pending_Registration })).Data.Result.Where(x => x.MobileNo.StartsWith("0912000003")).ToList();
        Assert.Equal("09120000031", Assert.Single(messaged).MobileNo);
        // The messages made here are deleted. The message test below counts every pending message
        // and expects exactly two, and these would add to that count.
        await _program.SendAsync(new DeleteSmsCommand { Codes = messaged.Select(x => x.Code) });
    }

    [Fact]
    public async Task A_fiscal_year_without_its_start_date_is_refused_with_a_message()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // Every other field is set and only FromDateLocal is empty. The exception's Errors are
        // then searched for the expected message text.
        var refused = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateFiscalYearCommand { Code = 1450, Name = "1450", FromDateLocal = "", ToDateLocal = "1450/12/29", IsActive = true }));
        Assert.Contains("تاریخ شروع سال مالی وارد نشده است", refused.Errors.Select(x => x.ErrorMessage));
    }

    [Fact]
    public async Task Company_info_is_updated_and_keeps_its_owner_when_none_is_given()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // The first update sets an owner, name, phone and stamp. The second gives a new name and
        // phone but no OwnerName.
        await _program.SendAsync(new UpdateCompanyInfoCommand { OwnerName = "Owner one", Name = "Acme", Tel = "021-1", Stamp = new byte[] { 1, 2 } });
        await _program.SendAsync(new UpdateCompanyInfoCommand { Name = "Acme Trading", Tel = "021-2", IsReal = true, Stamp = new byte[] { 1, 2 } });

        var info = (await _program.SendAsync(new GetCompanyInfoQuery { LoadPicThumb = true })).Data;
        // The owner is still the first update's, so an OwnerName left unset is expected not to
        // overwrite the one stored.
        Assert.Equal("Owner one", info.OwnerName);
        Assert.Equal("Acme Trading", info.Name);
        // With LoadPicThumb set, the stamp bytes are returned. Without it, as the next check
        // expects, Stamp comes back null.
        Assert.Equal(new byte[] { 1, 2 }, info.Stamp);
        Assert.Null((await _program.SendAsync(new GetCompanyInfoQuery())).Data.Stamp);

        // A Summary of 301 characters is expected to fail validation.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new UpdateCompanyInfoCommand { Name = "Acme", Summary = new string('x', 301) }));
    }

    [Fact]
    public async Task Emails_are_queued_and_marked_sent()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        await _program.SendAsync(new CreateEmailCommand { EmailAddress = "a@example.com", Message = "Invoice 1" });
        await _program.SendAsync(new CreateEmailCommand { EmailAddress = "b@example.com", Message = "Invoice 2" });

        // IsSent false lists the queued emails. Sorting the addresses makes the check not depend
        // on the list's order.
        var waiting = (await _program.SendAsync(new GetAllEmailQuery { IsSent = false })).Data.Result.ToList();
        Assert.Equal(new[] { "a@example.com", "b@example.com" }, waiting.Select(e => e.EmailAddress).OrderBy(a => a));

        var first = waiting.Single(e => e.EmailAddress == "a@example.com").Code;
        // Giving a send date and time is what marks the email sent. Afterwards it is the single
        // email in the sent list, and the other stays queued.
        await _program.SendAsync(new UpdateEmailCommand { Code = first, SendDateLocal = "1405/01/01", SendTime = "10:00" });
        var sent = (await _program.SendAsync(new GetAllEmailQuery { IsSent = true })).Data.Result;
        Assert.Equal(first, Assert.Single(sent).Code);
    }

    [Fact]
    public async Task Sms_messages_wait_with_their_receiver_and_are_deleted()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // An audience holding the first mobile number, so a message to that number can be matched
        // to a name.
        await _program.SendAsync(new CreateAudienceCommand { FirstName = "Sara", LastName = "Karimi", MobileNo = "09120000001", IsActive = true });
        await _program.SendAsync(new CreateSmsCommand { MobileNo = "09120000001", Message = "Your order is ready" });
        await _program.SendAsync(new CreateSmsCommand { MobileNo = "09120000002", Message = "Welcome" });

        var waiting = (await _program.SendAsync(new GetAllSmsQuery { State = SmsState.Pending_Registration })).Data.Result.ToList();
        // The receiver's name is expected to be the audience's first and last name joined by a
        // space. The second number belongs to no audience.
        Assert.Equal("Sara Karimi", waiting.Single(s => s.MobileNo == "09120000001").Name);
        // Exactly two pending messages in the whole list. The event-task test above deletes its
        // own messages, so they do not add to this count.
        Assert.Equal(2, waiting.Count);

        // DeleteSmsCommand takes a sequence of codes; here it gets the code of the second message
        // only.
        await _program.SendAsync(new DeleteSmsCommand { Codes = waiting.Where(s => s.MobileNo == "09120000002").Select(s => s.Code) });
        Assert.Single((await _program.SendAsync(new GetAllSmsQuery { State = SmsState.Pending_Registration })).Data.Result);

        // An empty message and an empty mobile number are each expected to fail validation.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateSmsCommand { MobileNo = "09120000001", Message = "" }));
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateSmsCommand { MobileNo = "", Message = "Welcome" }));
    }

    [Fact]
    public async Task Attachments_are_stored_under_their_module_moved_and_deleted()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // The same Key under two modules. The IsNote flag on the second is expected to change the
        // group name it is stored under.
        await _program.SendAsync(new CreateAttachmentCommand { IssuerSystem = SystemModule.Sale, Key = "7;1403", FileName = "invoice.pdf", Data = new byte[] { 1, 2, 3 } });
        await _program.SendAsync(new CreateAttachmentCommand { IssuerSystem = SystemModule.Hesab, Key = "7;1403", FileName = "note.txt", Data = new byte[] { 4 }, IsNote = true });

        // Rows are mapped into a tuple and ordered by Id, so the first row is the attachment made
        // first.
        var rows = (await _program.QueryAsync<(long Id, string GroupName, string FileName)>("SELECT Id, GroupName, FileName FROM Gn_Attachs WHERE SanadKey = '7;1403' ORDER BY Id")).ToList();
        // GroupName is expected to be the module's name, with Note appended when IsNote is set.
        // That gives Sale for the first and HesabNote for the second.
        Assert.Equal(new[] { "Sale", "HesabNote" }, rows.Select(r => r.GroupName));

        // Updating with a new Key moves the attachment: its SanadKey becomes the new key, and its
        // GroupName stays Sale.
        await _program.SendAsync(new UpdateAttachmentCommand { Code = rows[0].Id, IssuerSystem = SystemModule.Sale, Key = "8;1403" });
        Assert.Single(await _program.QueryAsync<long>("SELECT Id FROM Gn_Attachs WHERE SanadKey = '8;1403' AND GroupName = 'Sale'"));

        await _program.SendAsync(new DeleteAttachmentCommand { Code = rows[1].Id });
        // The delete by Id removes the note's row, and the Id used is the one read back from the
        // table above.
        Assert.Empty(await _program.QueryAsync<long>("SELECT Id FROM Gn_Attachs WHERE Id = @Id", new { rows[1].Id }));
    }

    [Fact]
    public async Task Reports_of_a_group_and_their_parameters_are_read()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // The shipped reports and the company's own come with the programs' setup: nothing here makes them.
        await _program.ExecuteAsync(@"INSERT INTO ValtelixPlusExtDbApp..Gn_tblReports (Code, RepName, RepGrp, Lang) VALUES (1, N'Invoice', N'Sale', NULL), (2, N'Invoice EN', N'Sale', 'En'), (3, N'Cheque', N'printchak', NULL);
INSERT INTO TblReports (Code, IsNew, RepName, RepGrp, Lang) VALUES (1, 1, N'My invoice', N'Sale', 'Fa');
INSERT INTO ValtelixPlusExtDbApp..Gn_ReportEntity (Code, ReportGroup) VALUES (9, N'Sale');
INSERT INTO ValtelixPlusExtDbApp..Gn_ReportEntityDatasets (Code, CodeEntity) VALUES (90, 9);
INSERT INTO ValtelixPlusExtDbApp..Gn_ReportDataSetParams (Code, CodeEntDatatSet, CtrlName, CtrlCaption, DefSqlValue, CtrlType, Radif)
VALUES (1, 90, N'FromYear', N'Year', N'@@SalMali', N'Combo', 2), (2, 90, N'Customer', N'Customer', NULL, NULL, 1)");

        // The expected item codes are 1 and 1-1. Report 2, inserted with Lang En, and report 3,
        // inserted under another group, are not listed.
        var items = (await _program.SendAsync(new GetReportItemsQuery { GroupName = "Sale" })).Data.Result.ToList();
        Assert.Equal(new[] { "1", "1-1" }, items.Select(i => i.Code).OrderBy(c => c));

        // Both parameters belong to the dataset of the entity in group Sale. They are expected in
        // Radif order, so the one with Radif 1 comes first even though it was inserted second.
        var parameters = (await _program.SendAsync(new GetReportParametersQuery { GroupName = "Sale", IsSystemic = true })).Data.ToList();
        Assert.Equal(new[] { "Customer", "FromYear" }, parameters.Select(p => p.Name));
        // The parameter stored with no CtrlType is expected to get the Text control type. It is
        // given as the enum's number in text.
        Assert.Equal(((int)ControlType.Text).ToString(), parameters[0].CtrlType);
        Assert.Equal(((int)ControlType.Combo).ToString(), parameters[1].CtrlType);
        // The stored default @@SalMali is expected to be replaced by the session's current year.
        Assert.Equal(_program.LoginInfo!.CurrentYear.ToString(), parameters[1].DefaultValue);
    }

    [Fact]
    public async Task Auto_print_settings_are_read_with_their_users()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // Auto-print settings are made in the desktop program.
        await _program.ExecuteAsync(@"INSERT INTO Gn_AutoPrint (Name, PrintType, ReportCode, PrinterName, PrintCount) VALUES (N'Kitchen', 1, N'12', N'EPSON', 2), (N'Bar', 2, N'13', N'HP', 1);
INSERT INTO Gn_AutoPrintUsers (GnAutoPrintCode, UserCode) SELECT Code, 1 FROM Gn_AutoPrint WHERE Name = N'Kitchen'");

        // The list is expected in insert order. Only the first setting is linked to user 1.
        var all = (await _program.SendAsync(new GetAllAutoPrintQuery())).Data.Result.ToList();
        Assert.Equal(new[] { "Kitchen", "Bar" }, all.Select(a => a.Name));
        var kitchen = all[0].Code;
        // Users holds the linked user codes, and the first setting has user 1 only.
        Assert.Equal(new[] { 1 }, (await _program.SendAsync(new GetAutoPrintQuery { Code = kitchen })).Data.Users);
        // Filtered by PrintType 2, the single setting left is the second one, whose user list is
        // empty.
        Assert.Empty((await _program.SendAsync(new GetAllAutoPrintQuery { PrintType = 2 })).Data.Result.Single().Users);
        // The first setting has PrintType 1, so asking for it with PrintType 2 yields null Data.
        Assert.Null((await _program.SendAsync(new GetAutoPrintQuery { Code = kitchen, PrintType = 2 })).Data);
    }

    [Fact]
    public async Task Correspondents_are_made_with_their_detail_accounts_updated_listed_and_deleted()
    {
        // This sign-in is awaited but its result is not kept, so nothing is disposed when the test
        // ends.
        await SignedIn.SignInWithChartCodingAsync(_program);
        var group = (await _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Customers", Users = Array.Empty<int>() })).Data;
        // Data here is a record, and its Code is the detail-account group that each
        // correspondent's DetailAccountGroupCode names.
        var accounts = (await _program.SendAsync(new CreateDetailAccountGroupCommand { Id = "131", Name = "Customers", Level = DetailAccountLevel.D })).Data;
        // The helper builds an active customer correspondent of type 1 in the group above. It has
        // a detail account in the group made above and currency 1, and only its names and mobile
        // number change between calls.
        CreateCorrespondentCommand New(string first, string last, string mobile) => new()
        {
            FirstName = first, LastName = last, GroupCode = group, MobileNo = mobile, IsCustomer = true, IsActive = true, Type = 1,
            DetailAccountGroupCode = accounts.Code, DefaultCurrencyCode = 1,
        };
        var ali = (await _program.SendAsync(New("Ali", "Rad", "09121110001"))).Data;
        var sara = (await _program.SendAsync(New("Sara", "Nik", "09121110002"))).Data;
        // Correspondent codes are expected in sequence: the second is the first plus one.
        Assert.Equal(ali + 1, sara);

        var all = (await _program.SendAsync(new GetAllCorrespondentQuery { Filter = "WHERE 1=1", Sort = "Code", PageNo = 1 })).Data.Result.ToList();
        // Name is expected to be first and last name joined by a space. The list is narrowed to
        // this test's group.
        Assert.Equal(new[] { "Ali Rad", "Sara Nik" }, all.Where(c => c.GroupCode == group).Select(c => c.Name));
        var read = (await _program.SendAsync(new GetCorrespondentQuery { Code = ali })).Data;
        Assert.Equal("09121110001", read.MobileNo);
        // The detail account made with the correspondent is expected to carry the same full name
        // in TblTafzili.
        Assert.Equal("Ali Rad", Assert.Single(await _program.QueryAsync<string>("SELECT Name FROM TblTafzili WHERE Code = @Code", new { Code = read.DetailAccountCode })));

        // The update leaves out DetailAccountGroupCode and DefaultCurrencyCode and adds an
        // Address, which the read below expects to find.
        var update = new UpdateCorrespondentCommand { Code = ali, FirstName = "Ali", LastName = "Rad", GroupCode = group, MobileNo = "09121110001", Address = "Tehran", IsActive = true, Type = 1 };
        await _program.SendAsync(update);
        Assert.Equal("Tehran", (await _program.SendAsync(new GetCorrespondentQuery { Code = ali })).Data.Address);

        // The detail account's code is read before the delete, since the correspondent can't be
        // read once it is gone.
        var saraAccount = (await _program.SendAsync(new GetCorrespondentQuery { Code = sara })).Data.DetailAccountCode;
        // Deleting the correspondent is expected to remove both its TarafH row and the detail
        // account made with it.
        await _program.SendAsync(new DeleteCorrespondentCommand { Code = sara });
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM TarafH WHERE Code = @Code", new { Code = sara }));
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM TblTafzili WHERE Code = @Code", new { Code = saraAccount }));

        // An empty first name is expected to fail validation.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(New("", "Nobody", "09121110003")));
        // A group that doesn't exist is refused.
        var groupless = New("Omid", "Far", "09121110005");
        groupless.GroupCode = 999999;
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(groupless));
        // A second mobile number alone is checked against the others, and being new it is taken.
        var only2 = New("Reza", "Pak", null);
        only2.MobileNo2 = "09121110004";
        // The create goes through, and Data is expected to be a positive new code.
        Assert.True((await _program.SendAsync(only2)).Data > 0);
    }

    [Fact]
    public async Task Audiences_are_made_without_accounts_listed_updated_and_deleted()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        var group = (await _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Visitors", Users = Array.Empty<int>() })).Data;
        // Two audiences in a new group, each with its own mobile number.
        var mina = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Mina", LastName = "Kazemi", GroupCode = group, MobileNo = "09122220001", IsActive = true })).Data;
        var omid = (await _program.SendAsync(new CreateAudienceCommand { FirstName = "Omid", LastName = "Sadeghi", GroupCode = group, MobileNo = "09122220002", IsActive = true })).Data;

        // The Filter is built from the group code, so only this test's two audiences are listed,
        // sorted by Code.
        var all = (await _program.SendAsync(new GetAllAudienceQuery { Filter = $"WHERE GroupCode = {group}", Sort = "Code", PageNo = 1 })).Data.Result;
        Assert.Equal(new[] { "Mina Kazemi", "Omid Sadeghi" }, all.Select(a => a.Name));
        // A search on one first name is expected to find exactly that audience.
        var found = (await _program.SendAsync(new GetAudienceItemsQuery { Search = "Omid" })).Data.Result;
        Assert.Equal(omid, Assert.Single(found).Code);
        // In the raw read, the audience row has ContactType 2 and a null Hesab_No. QueryAsync
        // returns one value per matching row, so the single 2 also means exactly one such row.
        Assert.Equal(new[] { 2 }, await _program.QueryAsync<int>("SELECT ContactType FROM TarafH WHERE Code = @Code AND Hesab_No IS NULL", new { Code = mina }));
        // The correspondents' list holds no audience.
        Assert.Empty((await _program.SendAsync(new GetAllCorrespondentQuery { Filter = $"WHERE GroupCode = {group}", Sort = "Code", PageNo = 1 })).Data.Result);

        await _program.SendAsync(new UpdateAudienceCommand { Code = mina, FirstName = "Mina", LastName = "Karimi", GroupCode = group, MobileNo = "09122220001", IsActive = true });
        // The changed last name is read back through the audience query, so the update wrote the
        // row.
        Assert.Equal("Karimi", (await _program.SendAsync(new GetAudienceQuery { Code = mina })).Data.LastName);

        // The club's audience by purchase conditions: here by mobile number, none having bought yet.
        var byMobile = new UserTaskConditionNewDto { FieldName = "MobileNo", FieldType = UserTaskFieldType.String, Operator = ConditionOperator.Equal, OperandValue1 = "09122220002" };
        // Conditions use the same condition type as user tasks. An equality on MobileNo finds
        // exactly the second audience.
        Assert.Equal(omid, Assert.Single((await _program.SendAsync(new GetAllAudienceByPurchaseConditionsQuery { Conditions = [byMobile] })).Data.Result).Code);
        // No purchase exists for the audience, so a PurchaseAmount above zero is expected to leave
        // it out.
        var bought = new UserTaskConditionNewDto { FieldName = "PurchaseAmount", FieldType = UserTaskFieldType.Numeric, Operator = ConditionOperator.GreaterThan, OperandValue1 = "0" };
        Assert.DoesNotContain(omid, (await _program.SendAsync(new GetAllAudienceByPurchaseConditionsQuery { Conditions = [bought] })).Data.Result.Select(a => a.Code));

        await _program.SendAsync(new DeleteAudienceCommand { Code = omid });
        // A deleted audience is expected to come back as an empty object with Code 0, not as null.
        Assert.Equal(0, (await _program.SendAsync(new GetAudienceQuery { Code = omid })).Data.Code);
    }

    [Fact]
    public async Task Dashboard_shows_the_bank_and_cash_desk_balances_of_the_year()
    {
        await SignedIn.SignInWithChartCodingAsync(_program);
        // Sends a request, fails the test with the response's Message when Error is set, and
        // returns Data. A failure reported only in the response therefore stops the test at the
        // step that caused it.
        async Task<T> Ok<T>(MediatR.IRequest<RENNOTIA.Valtelix.Application.Responses.BaseCommandResponse<T>> request)
        {
            var response = await _program.SendAsync(request);
            Assert.False(response.Error, response.Message);
            return response.Data;
        }
        // Group 5 with ledger 51 under it, and four subsidiaries under 51. 5101 takes the bank's
        // money, 5102 the cash desk's, 5103 cheques, and 5104 the owners' side that balances them.
        await Ok(new CreateGroupAccountCommand { Code = 5, Name = "Assets" });
        await Ok(new CreateLedgerAccountCommand { Code = 51, GroupAccountCode = 5, Name = "Money" });
        await Ok(new CreateSubsidiaryAccountCommand { Code = 5101, LedgerAccountCode = 51, Name = "Bank", DetailAccountGroupCodes = [] });
        await Ok(new CreateSubsidiaryAccountCommand { Code = 5102, LedgerAccountCode = 51, Name = "Cash", DetailAccountGroupCodes = [] });
        await Ok(new CreateSubsidiaryAccountCommand { Code = 5103, LedgerAccountCode = 51, Name = "Cheques", DetailAccountGroupCodes = [] });
        await Ok(new CreateSubsidiaryAccountCommand { Code = 5104, LedgerAccountCode = 51, Name = "Owners", DetailAccountGroupCodes = [] });
        var places = await Ok(new CreateDetailAccountGroupCommand { Id = "141", Name = "Money places", Level = DetailAccountLevel.D });
        // The bank account's cash goes to subsidiary 5101, and both of its cheque accounts go to
        // 5103.
        await Ok(new CreateBankAccountCommand { Name = "City bank", DetailAccountGroupCode = places.Code, CurrencyTypeCode = 1, CashSubsidiaryAccountCode = 5101, PayableChequeSubsidiaryAccountCode = 5103, FloatingChequeSubsidiaryAccountCode = 5103, IsActive = true });
        // The cash desk's cash goes to 5102 and its cheques to 5103. IsAllUserCredit is set with
        // an empty Users array.
        await Ok(new CreateCashDeskCommand { Name = "Front desk", DetailAccountGroupCode = places.Code, CurrencyTypeCode = 1, CashSubsidiaryAccountCode = 5102, ChequeSubsidiaryAccountCode = 5103, IsActive = true, IsAllUserCredit = true, Users = Array.Empty<int>() });

        // The session's current year, cast to short for the document's FiscalYear.
        var year = (short)_program.LoginInfo!.CurrentYear;
        // Builds one article on a subsidiary account, in currency 1, with the given debit and
        // credit.
        DocumentItemParamDto Item(int index, long account, decimal debit, decimal credit) =>
            new() { Index = index, Summary = "money", Debit = debit, Credit = credit, CurrencyTypeCode = 1, Account = new AccountParamDto { SubsidiaryCode = account } };
        // A balanced document that is only temporary. It has 700 debit on the bank's subsidiary,
        // 300 debit on the cash desk's, and 1000 credit on the owners', since 700 + 300 = 1000.
        await Ok(new CreateDocumentCommand
        {
            IssuerSystem = SystemModule.Hesab, State = DocumentState.Temp, Type = AccDocumentType.Normal, FiscalYear = year, Number = 1, DailyCode = 1, ReferenceCode = 1,
            Date = new DateTime(2024, 12, 1), Summary = "Capital", IssuerUsername = "admin",
            Items = [Item(1, 5101, 700, 0), Item(2, 5102, 300, 0), Item(3, 5104, 0, 1000)],
        });

        var board = (await _program.SendAsync(new GetDashBoardQuery())).Data;
        // The balances are expected to follow the debits on each place's cash subsidiary: 700 for
        // banks and 300 for cash desks, even though the document is temporary.
        Assert.Equal(700m, board.BankAccounts.Balance);
        Assert.Equal(300m, board.CashDesks.Balance);
        // The cash desk's only movement is the 300 debit, so it is also the last transaction
        // amount.
        Assert.Equal(300m, board.CashDesks.LastTransactionAmount);
        // No sale this month: no growth figure.
        Assert.Equal(0m, board.SaleGrowPercentage);
        // The income dashboard is expected to show the same bank balance of 700.
        Assert.Equal(700m, (await _program.SendAsync(new GetDashBoardInComeQuery())).Data.BankAccounts.Balance);
    }

    [Fact]
    public async Task Auto_print_jobs_are_queued_for_the_spooler_resent_and_deleted()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        // The database the login chose, as the program's login sets it from the configured connections.
        var connections = _program.Services.GetRequiredService<IConfiguration>().GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>()!;
        // The session gets the first configured connection section, as a login would set it.
        _program.LoginInfo!.ConnectionSection = connections[0];
        // The delivery printer's setting is made in the desktop program.
        await _program.ExecuteAsync("INSERT INTO Gn_AutoPrint (Name, PrintType, ReportCode, PrinterName, PrintCount) VALUES (N'Courier', 3, N'14', N'ZEBRA', 1)");
        var printer = Assert.Single(await _program.QueryAsync<int>("SELECT Code FROM Gn_AutoPrint WHERE Name = N'Courier'"));

        // One resend call with two invoice serials is expected to make one job per serial for the
        // delivery printer, each with ResendCount 0.
        await _program.SendAsync(new ResendAutoPrintReportCommand { InvoiceSerials = [71, 72], FiscalYear = 1403, PrintType = AutoPrintType.Delivery });
        var jobs = (await _program.SendAsync(new GetAllAutoPrintReportsQuery { Filter = $"WHERE CodeAutoPrint = {printer}", Sort = "Code", PageNo = 1 })).Data.Result.ToList();
        Assert.Equal(new int?[] { 0, 0 }, jobs.Select(j => j.ResendCount));
        // Each job's task waits for the spooler in the AutoTasks database, with the invoice's parameters, under this session's user and database.
        var tasks = (await _program.QueryAsync<(int Code, int CodeRef, string ReportParams, string DataBaseName, int UserCode)>("SELECT Code, CodeRef, ReportParams, DataBaseName, UserCode FROM AutoTasks..Gn_AutoTasks ORDER BY Code")).ToList();
        // Each task's CodeRef points back at its job's Code, and tasks and jobs come out in the
        // same order.
        Assert.Equal(jobs.Select(j => (int)j.Code), tasks.Select(t => t.CodeRef));
        // The first task's ReportParams holds the invoice serial and fiscal year passed in,
        // followed by the three other keys with the values shown.
        Assert.Equal("Inst=71,SalMali=1403,Anbar=-1,SaleModel=0,Hall=0", tasks[0].ReportParams);
        // Every task is expected to carry the session's Database and user code 1, the admin signed
        // in above.
        Assert.All(tasks, t => Assert.Equal((_program.LoginInfo!.Database, 1), (t.DataBaseName, t.UserCode)));
        // A first send counts as 1 for that serial and fiscal year.
        Assert.Equal(1, (await _program.SendAsync(new GetAutoPrintReportCountByInvoiceSerialQuery { InvoiceSerial = 71, FiscalYear = 1403, PrintType = AutoPrintType.Delivery })).Data);

        // Sent again, the job is resent: its last task is copied and its count goes up.
        await _program.SendAsync(new ResendAutoPrintReportCommand { InvoiceSerials = [71], FiscalYear = 1403, PrintType = AutoPrintType.Delivery });
        // The count for the resent serial goes from 1 to 2.
        Assert.Equal(2, (await _program.SendAsync(new GetAutoPrintReportCountByInvoiceSerialQuery { InvoiceSerial = 71, FiscalYear = 1403, PrintType = AutoPrintType.Delivery })).Data);
        // The job now has two task rows with its CodeRef, the one made at first and the copy made
        // by the resend.
        Assert.Equal(2, (await _program.QueryAsync<int>("SELECT Code FROM AutoTasks..Gn_AutoTasks WHERE CodeRef = @Code", new { Code = (int)jobs[0].Code })).Count());

        // Sets DoneState 2 on the second task, and the raw read checks the value stored.
        await _program.SendAsync(new UpdateAutoPrintStatusCommand { Code = tasks[1].Code, DoneState = 2 });
        Assert.Equal(new short[] { 2 }, await _program.QueryAsync<short>("SELECT DoneState FROM AutoTasks..Gn_AutoTasks WHERE Code = @Code", new { tasks[1].Code }));

        await _program.SendAsync(new DeleteAutoPrintReportsCommand { Code = jobs[1].Code });
        // Deleting the second job leaves one job for the delivery printer.
        Assert.Single((await _program.SendAsync(new GetAllAutoPrintReportsQuery { Filter = $"WHERE CodeAutoPrint = {printer}", Sort = "Code", PageNo = 1 })).Data.Result);
    }

    [Fact]
    public async Task Correspondent_lookups_by_mobile_name_and_birthday()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        var shoppers = (await _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Shoppers", Users = Array.Empty<int>() })).Data;
        // The key is set before the next two creates. The mobile-only create below carries no
        // group of its own.
        await _program.SendAsync(new SetKeyValueCommand { Key = "DefaultCustomerGroup", Value = shoppers.ToString() });
        // A full correspondent with a birth date, marked as an audience.
        var leila = (await _program.SendAsync(new CreateCorrespondentCommand { FirstName = "Leila", LastName = "Ahmadi", GroupCode = shoppers, MobileNo = "09123330001", BirthDate = "1370/05/14", IsActive = true, IsAudience = true })).Data;
        // A shop customer known only by a mobile number and a family name.
        var nima = (await _program.SendAsync(new CreateCorrespondentByMobileCommand { Family = "Nima", Mobile = "09123330002" })).Data;

        // The query's Data may be null, hence the null-forgiving operator. Here it is expected to
        // find the mobile-only correspondent.
        Assert.Equal(nima, (await _program.SendAsync(new GetCorrespondentByMobileNoQuery { MobileNo = "09123330002" })).Data!.Code);
        Assert.Equal("09123330001", (await _program.SendAsync(new GetCorrespondentMobileNoQuery { Code = leila })).Data);
        // The duplicate check by full name is true for a name in use. It is false when the Code
        // given is that of the correspondent holding the name, so a record is not its own
        // duplicate.
        Assert.True((await _program.SendAsync(new IsDuplicatedCorrespondentQuery { FullName = "Leila Ahmadi" })).Data);
        Assert.False((await _program.SendAsync(new IsDuplicatedCorrespondentQuery { FullName = "Leila Ahmadi", Code = leila })).Data);
        // The max-code query is expected to answer one more than the last code made, which here is
        // the mobile-only correspondent's.
        Assert.Equal(nima + 1, (await _program.SendAsync(new GetMaxCorrespondentCodeQuery())).Data);

        // The lite update gives the mobile-only correspondent a first and last name and a birth
        // date. Its birth date has the same month and day as the other one's.
        await _program.SendAsync(new UpdateCorrespondentLiteCommand { Code = nima, FName = "Nima", LName = "Rostami", BirthDay = "1375/05/14", Email = "n@example.com", Address = "Shiraz" });
        // Birthdays are expected to match on month and day only. The two birth dates differ in
        // year from each other and from the date asked, yet both are found.
        var birthdays = (await _program.SendAsync(new GetCorrespondentByBirthDateQuery { BirthDateLocal = "1405/05/14" })).Data.Result.Select(c => c.Name).ToList();
        Assert.Equal(new[] { "Leila Ahmadi", "Nima Rostami" }, birthdays.OrderBy(n => n));
    }

    [Fact]
    public async Task Correspondent_rules_refuse_a_taken_mobile_and_keep_the_ones_in_use()
    {
        using var _ = await SignedIn.CreateClientAsync(_program);
        var group = (await _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Staff", Users = Array.Empty<int>() })).Data;
        // Every correspondent here is an active audience in the new group and has no last name.
        CreateCorrespondentCommand New(string name, string mobile) => new() { FirstName = name, LastName = "", GroupCode = group, MobileNo = mobile, IsActive = true, IsAudience = true };
        var clerk = (await _program.SendAsync(New("Clerk", "09124440001"))).Data;
        var walkIn = (await _program.SendAsync(New("Walk-in", "09124440002"))).Data;

        // A mobile number already held by the first correspondent is refused.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(New("Other", "09124440001")));
        // 12345, which is not in the eleven-digit form the other numbers use, is refused as well.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(New("Other", "12345")));

        // A correspondent a user stands for, and the default customer, are not deleted.
        await _program.SendAsync(new CreateUserCommand { Name = "clerk", Password = "1", CorrespondentCode = clerk, IsActive = true });
        // The user made above stands for the first correspondent, so its delete fails validation.
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteCorrespondentCommand { Code = clerk }));
        // Marking the second correspondent as DefaultCustomer is what makes its delete fail.
        await _program.SendAsync(new SetKeyValueCommand { Key = "DefaultCustomer", Value = walkIn.ToString() });
        await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new DeleteCorrespondentCommand { Code = walkIn }));
    }

    [Fact]
    public async Task Correspondent_turnover_and_balance_follow_the_articles_on_its_detail_account()
    {
        await SignedIn.SignInWithChartCodingAsync(_program);
        // Subsidiary 6101 takes detail accounts of this group, so an article on it can name the
        // correspondent's detail account. 6102 takes the sale's credit.
        var people = (await _program.SendAsync(new CreateDetailAccountGroupCommand { Id = "151", Name = "Debtors", Level = DetailAccountLevel.D })).Data;
        await _program.SendAsync(new CreateGroupAccountCommand { Code = 6, Name = "Trade" });
        await _program.SendAsync(new CreateLedgerAccountCommand { Code = 61, GroupAccountCode = 6, Name = "Receivables" });
        await _program.SendAsync(new CreateSubsidiaryAccountCommand { Code = 6101, LedgerAccountCode = 61, Name = "Customers", DetailAccountGroupCodes = [people.Code] });
        await _program.SendAsync(new CreateSubsidiaryAccountCommand { Code = 6102, LedgerAccountCode = 61, Name = "Sales", DetailAccountGroupCodes = [] });
        var group = (await _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Debtors", Users = Array.Empty<int>() })).Data;
        var hadi = (await _program.SendAsync(new CreateCorrespondentCommand { FirstName = "Hadi", LastName = "Zand", GroupCode = group, IsActive = true, DetailAccountGroupCode = people.Code, DefaultCurrencyCode = 1 })).Data;
        // The correspondent's detail account, made with it in the group above. The articles below
        // are booked against it.
        var account = (await _program.SendAsync(new GetCorrespondentQuery { Code = hadi })).Data.DetailAccountCode;

        DocumentItemParamDto Item(int index, AccountParamDto to, decimal debit, decimal credit) =>
            new() { Index = index, Summary = "sale", Debit = debit, Credit = credit, CurrencyTypeCode = 1, Account = to };
        // A balanced document: 400 debit on 6101 against the correspondent's detail account, and
        // 400 credit on 6102.
        await _program.SendAsync(new CreateDocumentCommand
        {
            IssuerSystem = SystemModule.Hesab, State = DocumentState.Temp, Type = AccDocumentType.Normal, FiscalYear = 1403, Number = 2, DailyCode = 2, ReferenceCode = 2,
            Date = new DateTime(2024, 12, 2), Summary = "Sale on credit", IssuerUsername = "admin",
            Items = [Item(1, new AccountParamDto { SubsidiaryCode = 6101, DetailCode = account }, 400, 0), Item(2, new AccountParamDto { SubsidiaryCode = 6102 }, 0, 400)],
        });

        // The turnover, narrowed to subsidiary 6101, is expected to be one row with the 400 debit.
        var turnover = (await _program.SendAsync(new GetCorrespondentTurnoverQuery { Code = hadi, SubsidiaryAccountCodes = [6101] })).Data.Result;
        Assert.Equal(400m, Assert.Single(turnover).Debit);
        // The balance on 6101 is debit minus credit, 400 - 0 = 400.
        Assert.Equal(400m, (await _program.SendAsync(new GetCorrespondentBalanceQuery { Code = hadi, SubsidiaryAccountCode = 6101 })).Data);
        // Debit=SUM in ActionFooter is expected to total the Debit column over the rows the Filter
        // keeps, here the one correspondent: 400.
        Assert.Equal(400m, (await _program.SendAsync(new GetActionCorrespondentQuery { ActionFooter = "Debit=SUM", Filter = $"WHERE Code = {hadi}" })).Data.Debit);
    }

    [Fact]
    public async Task A_list_of_correspondents_is_imported_and_a_wrong_row_is_named_by_its_index()
    {
        await SignedIn.SignInWithChartCodingAsync(_program);
        var group = (await _program.SendAsync(new CreateCorrespondentGroupCommand { Name = "Imported", Users = Array.Empty<int>() })).Data;
        var accounts = (await _program.SendAsync(new CreateDetailAccountGroupCommand { Id = "161", Name = "Imported", Level = DetailAccountLevel.D })).Data;
        // Builds one import row with an Index. The Index is what a refusal names, so the rows are
        // numbered from 1.
        CorrespondentByListParamDto Row(int index, string first, long detailGroup) =>
            new() { Index = index, FirstName = first, LastName = "Imported", GroupCode = group, DetailAccountGroupCode = detailGroup, DefaultCurrencyCode = 1, IsActive = true };

        // A row may come without a mobile number; a ten-digit one gets its leading zero.
        var bahar = Row(2, "Bahar", accounts.Code);
        // A ten-digit number that is expected to be stored with a leading zero, making eleven
        // digits.
        bahar.MobileNo = "9121230002";
        // Both rows import, the first having no mobile number at all.
        await _program.SendAsync(new CreateCorrespondentByListCommand { List = [Row(1, "Arash", accounts.Code), bahar] });
        var imported = (await _program.SendAsync(new GetAllCorrespondentQuery { Filter = $"WHERE GroupCode = {group}", Sort = "Code", PageNo = 1 })).Data.Result;
        Assert.Equal(new[] { "Arash Imported", "Bahar Imported" }, imported.Select(c => c.Name));
        // The first row's mobile number is null, and the second has the leading zero added.
        Assert.Equal(new[] { null, "09121230002" }, imported.Select(c => c.MobileNo));
        // Every imported correspondent gets a detail account in its row's detail-account group.
        Assert.All(imported, c => Assert.NotNull(c.DetailAccountCode));

        // Row 2 names detail group 990999, which was never made, so the import is refused.
        var wrong = await Assert.ThrowsAsync<ValidationException>(() => _program.SendAsync(new CreateCorrespondentByListCommand { List = [Row(1, "Cyrus", accounts.Code), Row(2, "Dara", 990999)] }));
        // The exception's message is expected to begin with the text naming row 2, taken from that
        // row's Index.
        Assert.StartsWith("ردیف 2", wrong.Message);
    }
}
