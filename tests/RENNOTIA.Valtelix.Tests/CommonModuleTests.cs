/*
 * Drives the program's MediatR requests through StandInProgram.SendAsync against a hosted instance
 * and its database, checking sign-in and web sessions, main menu items, lock and licence calls,
 * cloud reports, document locks, banners, pending database changes, backup and restore, polls and
 * reference lists. Each CommonModuleTests test first calls SignedIn.CreateClientAsync. It then
 * seeds data through commands or raw SQL via ExecuteAsync, and reads results back through queries
 * or QueryAsync. One fixture, and so one database, serves every test in that class, so rows a test
 * leaves behind are visible to the others. CloudModeProgram starts the host again with
 * Configuration:IsCloud set to true, and CloudModeTests run the dictionary, version and
 * lock-detail requests against it.
 */
using RENNOTIA.Valtelix.Application.Features.Common.Login.Queries;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;
using RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Commands;
using RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.Database.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.Database.Commands;
using RENNOTIA.Valtelix.Application.Features.Common.DocumentLock.Commands;
using RENNOTIA.Valtelix.Application.Features.Common.DocumentLock.Queries;
using RENNOTIA.Valtelix.Application.Features.Common;
using RENNOTIA.Valtelix.Application.Features.Common.Poll.Commands;
using RENNOTIA.Valtelix.Application.Features.General.User.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Common.Poll.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;
using RENNOTIA.Valtelix.Domain.Entities.Extended.PollAggregate;
using RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands;
using RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.VersionChange.Queries;
using RENNOTIA.Valtelix.Application.Enums;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// xUnit builds one StandInProgram for this class and passes the same instance to each test's
/// constructor, so users, sessions, menu items and locks made by one test persist into the next.
/// </summary>
public class CommonModuleTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// The shared fixture; all sends, raw SQL and service scopes in this class go through it.
    /// </summary>
    private readonly StandInProgram _program;

    public CommonModuleTests(StandInProgram program) => _program = program;

    [Fact]
    public async Task A_user_signs_in_with_name_and_password_and_gets_a_web_session()
    {
        // Signing in first gives the later sends a logged-in context; this test keeps the returned
        // client and disposes it at the end, while the other tests discard it.
        using var client = await SignedIn.CreateClientAsync(_program);
        // The user is created active and with a correspondent code so that the login below can
        // find and accept it.
        await _program.SendAsync(new CreateUserCommand { Name = "sara", Password = "p4ss", CorrespondentCode = 1, IsActive = true });

        // With CheckByUserName set, the login is made from the name and password given here; the
        // result carries the user name and a new session id.
        var login = await _program.SendAsync(new GenerateLoginInfoQuery { CheckByUserName = true, UserName = "sara", Password = "p4ss" });
        Assert.False(login.Error, login.Message);
        Assert.Equal("sara", login.Data.UserName);
        // The session id returned by the login must resolve to a stored web session.
        var session = await _program.SendAsync(new GetWebSessionQuery { SessionId = login.Data.SessionId });
        Assert.NotNull(session.Data);

        // A wrong password comes back as a response with Error set, not as an exception.
        var wrong = await _program.SendAsync(new GenerateLoginInfoQuery { CheckByUserName = true, UserName = "sara", Password = "nope" });
        Assert.True(wrong.Error);
    }

    [Fact]
    public async Task A_web_session_names_its_user_and_database_and_ends_when_its_token_is_deleted()
    {
        await SignedIn.CreateClientAsync(_program);
        // The create command's Data is the new user's code, which is compared as a long against
        // the session's owner below.
        var omid = (await _program.SendAsync(new CreateUserCommand { Name = "omid", Password = "pw3", CorrespondentCode = 1, IsActive = true })).Data;
        var sessionId = (await _program.SendAsync(new GenerateLoginInfoQuery { CheckByUserName = true, UserName = "omid", Password = "pw3" })).Data.SessionId;

        var owner = (await _program.SendAsync(new GetUserCodeAndDbNameBySessionQuery { SessionId = sessionId })).Data;
        // The session records both the owning user's code and the database it was opened on.
        Assert.Equal(((long)omid, "ValtelixPlus"), (owner.UserCode, owner.DbName));
        // Exactly one session row carries this id before the token is deleted.
        Assert.Equal(1, (await _program.SendAsync(new GetCountSessionQuery { SessionId = sessionId })).Data);

        // Deleting the token removes the session itself: the count for the id drops to zero and
        // the session read returns null.
        Assert.True((await _program.SendAsync(new DeleteTokenCommand { SessionId = sessionId })).Data);
        Assert.Equal(0, (await _program.SendAsync(new GetCountSessionQuery { SessionId = sessionId })).Data);
        Assert.Null((await _program.SendAsync(new GetWebSessionQuery { SessionId = sessionId })).Data);
    }

    [Fact]
    public async Task Login_info_asked_for_with_no_session_id_comes_from_one_of_the_live_sessions()
    {
        await SignedIn.CreateClientAsync(_program);
        await _program.SendAsync(new CreateUserCommand { Name = "nima", Password = "pw5", CorrespondentCode = 1, IsActive = true });
        // Two logins open two live sessions for the same user, so more than one candidate exists
        // when no session id is given.
        for (var i = 0; i < 2; i++)
            await _program.SendAsync(new GenerateLoginInfoQuery { CheckByUserName = true, UserName = "nima", Password = "pw5" });

        // With SessionId null, the test checks only that some login info is returned without
        // error, not which session it came from.
        var info = await _program.SendAsync(new GetLoginInfoFromTokenQuery { SessionId = null, SessionTimeOut = 60, DatabaseName = "ValtelixPlus" });
        Assert.False(info.Error, info.Message);
        Assert.NotNull(info.Data);
    }

    [Fact]
    public async Task Web_sessions_are_counted_by_those_with_a_lock_serial()
    {
        await SignedIn.CreateClientAsync(_program);
        // After sign-in alone, the test expects both the plain session count and the count by lock
        // serial to be zero.
        Assert.Equal(0, (await _program.SendAsync(new GetWebSessionCountQuery())).Data);
        Assert.Equal(0, (await _program.SendAsync(new GetWebSessionCountByLockSerialQuery())).Data);
    }

    [Fact]
    public async Task Main_menu_items_are_made_read_by_id_and_deleted()
    {
        await SignedIn.CreateClientAsync(_program);
        // Two items are written with explicit IDs 1 and 2 under menu app 1, so the read by ID
        // below can target one of them.
        foreach (var (id, caption) in new[] { (1, "zz Sale"), (2, "zz Buy") })
        {
            var created = await _program.SendAsync(new CreateMainMenuCommand { ID = id, Caption = caption, MenuAppId = 1, IsActive = true });
            Assert.False(created.Error, created.Message + created.Description);
        }
        var all = await _program.SendAsync(new GetAllMainMenuQuery { menuAppId = 1 });
        Assert.False(all.Error, all.Message + all.Description);
        // The captions are sorted before comparing, so the assertion does not depend on the order
        // the query returns them in.
        Assert.Equal(["zz Buy", "zz Sale"], all.Data.Select(x => x.Caption).Order());
        // GetMainMenuQuery is internal to the Application part: it is sent as the sweep sends a request, from its JSON.
        var byId = typeof(GetAllMainMenuQuery).Assembly.GetType("RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Queries.GetMainMenuQuery")!;
        // The JSON {"ID":1} is turned into the query type found by name, then cast to its IRequest
        // interface so SendAsync can dispatch it; the cast only holds while the query's response
        // type is BaseCommandResponse<MenuItemsDto>.
        var one = await _program.SendAsync((MediatR.IRequest<BaseCommandResponse<MenuItemsDto>>)System.Text.Json.JsonSerializer.Deserialize("{\"ID\":1}", byId)!);
        Assert.Equal("zz Sale", one.Data.Caption);

        // Deleting ID 2 must succeed without error before the table is read directly.
        Assert.False((await _program.SendAsync(new DeleteMainMenuCommand { Id = 2 })).Error);
        // This raw query reads the whole table, so it passes only while other tests leave no menu
        // items behind; the update and backup tests delete theirs at the end.
        Assert.Equal(["zz Sale"], await _program.QueryAsync<string>("SELECT Caption FROM TblMenuItems"));
        // The insert gives back the ID the item was written with.
        using (var scope = _program.Services.CreateScope())
        using (var unitOfWork = scope.ServiceProvider.GetRequiredService<IUnitOfWorkContext>().GetUnitOfWork())
            Assert.Equal(3, await unitOfWork.MainMenuRepository.InsertAsync(new MenuItemsDto { ID = 3, Caption = "zz Pay", MenuAppId = 1, IsActive = true }));
    }

    [Fact]
    public async Task Updating_a_main_menu_item_changes_that_item_only()
    {
        await SignedIn.CreateClientAsync(_program);
        // Two items share menu app 3, so the update can be shown to leave the other one untouched.
        await _program.SendAsync(new CreateMainMenuCommand { ID = 61, Caption = "zz Stock", MenuAppId = 3, IsActive = true });
        await _program.SendAsync(new CreateMainMenuCommand { ID = 62, Caption = "zz Cheques", MenuAppId = 3, IsActive = true });

        var updated = await _program.SendAsync(new UpdateMainMenuCommand { ID = 61, Caption = "zz Stock in hand", MenuAppId = 3, IsActive = true });
        Assert.False(updated.Error, updated.Message + updated.Description);
        // Ordered by ID, item 61 comes before 62, so the changed caption must appear first and the
        // second caption must be unchanged.
        Assert.Equal(["zz Stock in hand", "zz Cheques"], await _program.QueryAsync<string>("SELECT Caption FROM TblMenuItems WHERE MenuAppId = 3 ORDER BY ID"));
        // Removes this test's rows so that the whole-table read in the other menu test is not
        // affected.
        await _program.ExecuteAsync("DELETE FROM TblMenuItems WHERE MenuAppId = 3");
    }

    [Fact]
    public async Task No_lock_is_active_here_and_the_licence_service_refuses_every_call()
    {
        await SignedIn.CreateClientAsync(_program);
        // An empty string, not null, is what the query returns when no active lock matches the
        // serial.
        Assert.Equal("", (await _program.SendAsync(new GetActiveLockSerialQuery { LockSerial = "1001" })).Data);

        // The usage is gathered from this server, the lock's details asked for, the licence renamed and
        // the lock released: the licensing service (the maker's cloud, its stand-in) refuses each, and the
        // program passes its message on; nothing is kept here.
        foreach (var call in new Func<Task>[]
        {
            () => _program.SendAsync(new LogLockCommand { LockSerial = "1001", Version = "5.2", DatabaseName = "ValtelixPlus", CpuId = "C1" }),
            () => _program.SendAsync(new UpdateLockCommand { LockSerial = "1001" }),
            () => _program.SendAsync(new UpdateLockCompanyNameCommand { CompanyName = "Test company" }),
            () => _program.SendAsync(new DeactiveLockCommand()),
        })
        {
            // Each call must fail with exactly HttpRequestException, as ThrowsAsync does not
            // accept subclasses. The exception must carry a Forbidden status and the refusal text,
            // so the licence service's answer reaches the caller unchanged.
            var refused = await Assert.ThrowsAsync<HttpRequestException>(call);
            Assert.Equal(System.Net.HttpStatusCode.Forbidden, refused.StatusCode);
            Assert.Contains("the licence service refuses", refused.Message);
        }
        // Read again after the refused calls to show that none of them stored an active lock.
        Assert.Equal("", (await _program.SendAsync(new GetActiveLockSerialQuery { LockSerial = "1001" })).Data);

        // The server's CPU id for the lock comes from a CLR function of the ext database, which is not deployed here.
        var noCpuId = await Assert.ThrowsAsync<ApplicationException>(() => _program.SendAsync(new GetServerCpuIdQuery()));
        // The exact message the handler raises when the CPU id cannot be read.
        Assert.Equal("شناسه قفل یافت نشد", noCpuId.Message);
    }

    [Fact]
    public async Task The_cloud_reports_and_tax_lists_are_empty_while_nothing_was_sent_to_the_cloud()
    {
        await SignedIn.CreateClientAsync(_program);
        // The reports are asked for from seven days back, a window in which nothing has been sent.
        var from = DateTime.Today.AddDays(-7);
        // A local helper for any request whose response wraps an IEnumerable<T>; T is inferred
        // from the request, and each call checks that there is no error and that the list is
        // empty.
        async Task EmptyAsync<T>(MediatR.IRequest<BaseCommandResponse<IEnumerable<T>>> request)
        {
            var response = await _program.SendAsync(request);
            Assert.False(response.Error, response.Message);
            Assert.Empty(response.Data);
        }
        await EmptyAsync(new GetCloudRequestQuery { FromDate = from });
        await EmptyAsync(new GetCloudRequestDetailQuery { DatabaseName = "ValtelixPlus" });
        await EmptyAsync(new GetCloudErrorQuery { FromDate = from, ErrorType = 1 });
        await EmptyAsync(new GetCloudWebErrorQuery { FromDate = from });
        // This query takes its start as a string, FromDateLocal, rather than a DateTime.
        await EmptyAsync(new GetCloudInvoiceCountQuery { FromDateLocal = "1403/01/01" });
        await EmptyAsync(new GetWebRequestQuery { FromDate = from });
        await EmptyAsync(new GetValtelixTicketQuery { FromDate = from });
        // The tax office's product rates and units, listed by the cloud (units only when this machine
        // reaches the internet, else the list is empty without asking).
        Assert.Empty(await _program.SendAsync(new RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries.GetProductTaxRateListQuery()));
        Assert.Empty(await _program.SendAsync(new RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries.GetTaxEquivalentListQuery()));
    }

    [Fact]
    public async Task A_document_held_for_editing_is_reported_locked_and_is_not_locked_twice()
    {
        await SignedIn.CreateClientAsync(_program);
        foreach (var id in new long[] { 41, 42 })
            Assert.True((await _program.SendAsync(new DocumentLockCommand { SystemName = "TblComTest", DocumentIdentity = id })).Data);
        // A held document is reported locked, and the message names the holder, here the signed-in
        // admin.
        var held = await _program.SendAsync(new IsDocumentLockQuery { SystemName = "TblComTest", DocumentIdentity = 41 });
        Assert.True(held.Data);
        Assert.Contains("admin", held.Message);
        // Document 43 was never locked, so the query returns false.
        Assert.False((await _program.SendAsync(new IsDocumentLockQuery { SystemName = "TblComTest", DocumentIdentity = 43 })).Data);

        // An accounting document (a module number) is held under the accounting documents' object name.
        await _program.SendAsync(new DocumentLockCommand { SystemName = (int)RENNOTIA.Valtelix.Domain.Enums.SystemModule.Accounting, DocumentIdentity = 44 });
        // The lock taken by module number is found under the object name and also under the
        // number, so both forms of SystemName refer to the same lock.
        Assert.True((await _program.SendAsync(new IsDocumentLockQuery { SystemName = "THS_SanadWeb", DocumentIdentity = 44 })).Data);
        Assert.True((await _program.SendAsync(new IsDocumentLockQuery { SystemName = (int)RENNOTIA.Valtelix.Domain.Enums.SystemModule.Accounting, DocumentIdentity = 44 })).Data);

        // Locking a document that is already held throws ApplicationException instead of returning
        // false, and the message names who holds it.
        var again = await Assert.ThrowsAsync<ApplicationException>(() => _program.SendAsync(new DocumentLockCommand { SystemName = "TblComTest", DocumentIdentity = 42 }));
        Assert.Contains("admin", again.Message);
    }

    [Fact]
    public async Task Banners_are_the_unseen_notices_meant_for_this_lock_and_user()
    {
        await SignedIn.CreateClientAsync(_program);
        // Notices come from the licence server's notice center; no route of the program makes them.
        await _program.ExecuteAsync(@"INSERT INTO ValtelixPlusExtDbApp..Snc_NoticeCenter (Code, CodeNotice, LockSerial, Subject, NameWebUser, IsSeen) VALUES
(1, 1, NULL, N'For all', NULL, NULL), (2, 1, NULL, N'For admin', N'admin', 0), (3, 1, N'999', N'Other lock', NULL, NULL), (4, 1, NULL, N'Seen', NULL, 1), (5, 1, NULL, N'Other user', N'sara', NULL)");
        // Five notices are seeded, and the query must keep only those that are unseen and meant
        // for this lock and this user.
        var banners = (await _program.SendAsync(new GetAllBannerQuery())).Data.Result;
        // Row 1 (no lock, no user, IsSeen null) and row 2 (user admin, IsSeen 0) are kept. Row 3
        // is dropped for its other lock serial, row 4 because IsSeen is 1, and row 5 because it
        // names another user.
        Assert.Equal(["For admin", "For all"], banners.Select(b => b.Subject).Order());
    }

    [Fact]
    public async Task Pending_database_changes_are_those_not_run_here_and_failed_ones_only_when_asked()
    {
        await SignedIn.CreateClientAsync(_program);
        // The changes come with the program's updates, and the log of those run with the updater.
        await _program.ExecuteAsync(@"INSERT INTO ValtelixPlusExtDbApp..Gn_DbChanges (Code, Cmd, Param1, IsActive) VALUES
(1, 'CADC', 'TblA', 1), (2, 'CAAT', 'TblB', 1), (3, 'Esql', 'x', 1), (4, 'Esql', '#SRCSDB#..TblC', 1), (5, 'RObj', 'y', 0);
INSERT INTO Gn_DbChanges (CodeChange, DoneState, ErrorMessage) VALUES (2, 1, NULL), (3, 3, N'bad'), (3, 3, N'bad')");
        // Change 2 is logged done, change 3 is logged failed twice, change 4 refers to the
        // #SRCSDB# placeholder and change 5 is inactive, so by default only change 1 is pending,
        // with state 1.
        var pending = (await _program.SendAsync(new GetAllDatabaseChangeQuery())).Data.Result;
        Assert.Equal([(1, 1)], pending.Select(c => (c.Code, c.State)));

        // ShowEbtal and HasSrcs widen the list; the results are sorted by code because the query's
        // own order is not checked.
        var all = (await _program.SendAsync(new GetAllDatabaseChangeQuery { ShowEbtal = true, HasSrcs = true })).Data.Result.OrderBy(c => c.Code).ToList();
        // With both flags, the failed change 3 appears with state 3 and change 4 with state 1.
        // Change 2 (done) and change 5 (inactive) are still left out.
        Assert.Equal([(1, 1), (3, 3), (4, 1)], all.Select(c => (c.Code, c.State)));
        // The two failed log rows carry the same message, and the result shows it once, followed
        // by a comma.
        Assert.Equal("bad,", all[1].ErrorMessage);
    }

    [Fact]
    public async Task A_backup_taken_through_the_program_is_restored_over_the_changes_made_after_it()
    {
        await SignedIn.CreateClientAsync(_program);
        // The program's login names the database section the user came in on, as GeneralApi does.
        _program.LoginInfo!.ConnectionSection = Utils.ConnectionManager.GetConnectionSection(0, _program.LoginInfo.LockSerial);
        // A backup's name carries the ext database's version: it stands at least at the first.
        await _program.ExecuteAsync("INSERT INTO ValtelixPlusExtDbApp..Gn_Version (AppBuild, CreateDate) VALUES (N'5.0.0', '2025-12-01')");
        // The version read here is the suffix the backup's file name must end with.
        var version = (await _program.SendAsync(new GetExtDatabaseVersionQuery())).Data;
        // Before any backup is taken, the program reports none and has no last backup path.
        Assert.False((await _program.SendAsync(new IsDatabaseBackupTakenQuery())).Data);
        Assert.Null((await _program.SendAsync(new GetLastDatabaseBackupPathQuery())).Data);

        await _program.SendAsync(new CreateMainMenuCommand { ID = 51, Caption = "zz Before", MenuAppId = 2, IsActive = true });
        // The folder path ends with a separator because the expected full path below is built by
        // plain concatenation of folder and file name.
        var folder = Directory.CreateDirectory(Path.Combine(_program.DataFolder, "backups")).FullName + Path.DirectorySeparatorChar;
        var backup = await _program.SendAsync(new GenerateDatabaseBackupQuery { Path = folder });
        // The returned value is the file name alone, beginning with the database's name and ending
        // with a dash, the ext database version and .BAK.
        Assert.StartsWith("BK_Dat_ValtelixPlus_", backup.Data);
        Assert.EndsWith("-" + version + ".BAK", backup.Data);
        Assert.True((await _program.SendAsync(new IsDatabaseBackupTakenQuery())).Data);
        // Once taken, the backup is reported as taken, and its last path is the folder joined with
        // the returned file name.
        Assert.Equal(folder + backup.Data, (await _program.SendAsync(new GetLastDatabaseBackupPathQuery())).Data);
        // The backup dialog browses the server's drives and folders.
        Assert.Contains((await _program.SendAsync(new GetAvailableMediaQuery())).Data, m => folder.StartsWith(m.Name));
        // Single requires that the new folder holds only the backup file; the entry's name comes
        // in Subdirectory and File marks it as a file.
        var content = (await _program.SendAsync(new GetPathContentQuery { Path = folder })).Data.Single();
        Assert.Equal((backup.Data, true), (content.Subdirectory, content.File));

        // An item added after the backup, which the restore must undo.
        await _program.SendAsync(new CreateMainMenuCommand { ID = 52, Caption = "zz After", MenuAppId = 2, IsActive = true });
        // The restore returns true, and afterwards menu app 2 holds only the item that existed
        // when the backup was taken.
        Assert.True((await _program.SendAsync(new RestoreDatabaseCommand { Path = folder + backup.Data })).Data);
        var captions = await _program.QueryAsync<string>("SELECT Caption FROM TblMenuItems WHERE MenuAppId = 2");
        Assert.Equal(["zz Before"], captions);
        // Removes the restored item so that the whole-table read in the other menu test is not
        // affected.
        await _program.SendAsync(new DeleteMainMenuCommand { Id = 51 });

        // Restoring from a file that does not exist fails; any exception type is accepted.
        await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new RestoreDatabaseCommand { Path = folder + "none.BAK" }));
    }

    [Fact]
    public async Task Cloud_databases_are_those_named_G_and_a_serial()
    {
        await SignedIn.CreateClientAsync(_program);
        // No cloud database exists on this server, so the list is empty.
        Assert.Empty((await _program.SendAsync(new GetAllCloudDatabasesQuery())).Data);
    }

    [Fact]
    public async Task The_database_servers_free_space_is_that_of_its_drive_and_a_backup_needs_a_path_there()
    {
        await SignedIn.CreateClientAsync(_program);
        // Takes the first ready fixed drive and strips ":\" from its name, so "C:\" becomes "C".
        var drive = DriveInfo.GetDrives().First(d => d.IsReady && d.DriveType == DriveType.Fixed).Name.Replace(":\\", "");
        var free = (await _program.SendAsync(new GetFreeDiskSpaceQuery { DriveName = drive })).Data;
        Assert.True(free > 0);
        // The free space read by the program must be at least the server's figure minus 0.05,
        // which tolerates a small change between the two reads.
        Assert.InRange(free, (await _program.SendAsync(new GetFreeDiskSpaceServerQuery { DriveName = drive })).Data - 0.05, double.MaxValue);

        // Version rows come with the program's updates; the ext database stands at the latest.
        await _program.ExecuteAsync("INSERT INTO ValtelixPlusExtDbApp..Gn_Version (AppBuild, CreateDate) VALUES (N'5.1.0', '2026-01-10'), (N'5.2.0', '2026-03-01')");
        // Of the version rows present, the query must return the latest one.
        Assert.Equal("5.2.0", (await _program.SendAsync(new GetExtDatabaseVersionQuery())).Data);

        // A folder that does not exist is rejected by validation before any backup is taken: a
        // ValidationException carrying one error, the message checked below.
        var invalid = await Assert.ThrowsAsync<RENNOTIA.Valtelix.Application.Exceptions.ValidationException>(() => _program.SendAsync(new GenerateDatabaseBackupQuery { Path = "/no/such/folder/" }));
        Assert.Equal(["مسیر پشتیبان گیری نامعتبر است"], invalid.Errors.Select(e => e.ErrorMessage));
    }

    [Fact]
    public async Task Poll_answers_are_filed_under_the_signed_in_user_with_their_options_and_marked_sent_once_synced()
    {
        await SignedIn.CreateClientAsync(_program);
        // Two answers are filed for poll 3, each with two question details.
        foreach (var summary in new[] { "good", "fine" })
            Assert.True((await _program.SendAsync(new CreatePollAnswerCommand { PollHeaderCode = 3, Summary = summary, Details = [new() { QuestionCode = 1, SelectedOption = 2 }, new() { QuestionCode = 2, SelectedOption = 4 }] })).Data);

        // The answers get codes 1 and 2 in the order they were filed, store the summary in Tozihat
        // and start unsent.
        Assert.Equal([(1, "good"), (2, "fine")], (await _program.QueryAsync<(int, string)>("SELECT Code, Tozihat FROM NZ_Answer WHERE IsSent = 0 ORDER BY Code")).ToArray());
        // Two answers with two details each give four detail rows.
        Assert.Equal(4, (await _program.QueryAsync<int>("SELECT COUNT(*) FROM NZ_AnswerDetail")).Single());
        // Both answers share one user name, the signed-in user's.
        Assert.Single((await _program.QueryAsync<string>("SELECT DISTINCT NameUser FROM NZ_Answer")));

        // Synced, the user's answer goes to the maker's cloud (its stand-in takes it), and the user's
        // answers to that poll are marked sent.
        Assert.True((await _program.SendAsync(new SyncPollAnswerCommand())).Data);
        // After the sync, both answers carry IsSent = 1.
        Assert.Equal([1, 2], await _program.QueryAsync<int>("SELECT Code FROM NZ_Answer WHERE IsSent = 1 ORDER BY Code"));
    }

    [Fact]
    public async Task A_poll_is_read_with_its_questions_in_order_and_not_offered_without_an_installed_lock()
    {
        await SignedIn.CreateClientAsync(_program);
        // A poll comes from the maker's cloud (SyncPollCommand) for the login's lock serial; the login has none while no
        // lock is installed, and the cloud's stand-in holds no poll: it is stored as that command stores it, through
        // ExtendedRepository.UpdatePollAsync.
        var poll = new PollHeader(7, "Service", "2026-01-01", "2026-12-31", true, "");
        // The lock entry runs from yesterday to thirty days ahead, written as yyyy-MM-dd strings.
        poll.AddPollLock(1, "L-39", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"), true);
        // The questions are added with code 21 first; the read below must list them the other way
        // round.
        poll.AddQuestion(21, "Speed?", 2, "", "slow", "fast", "", "", "", "");
        poll.AddQuestion(20, "Staff?", 1, "", "bad", "good", "", "", "", "");
        using (var scope = _program.Services.CreateScope())
        using (var unitOfWork = scope.ServiceProvider.GetRequiredService<IUnitOfWorkContext>().GetUnitOfWork())
        {
            await unitOfWork.ExtendedRepository.UpdatePollAsync(poll);
            // The unit of work's changes are saved before it is disposed, so the following queries
            // can read the poll.
            unitOfWork.SaveChanges();
        }

        Assert.Equal(["Staff?", "Speed?"], (await _program.SendAsync(new GetAllPollQuestionQuery { HeaderCode = 7 })).Data.Select(x => x.Name));
        // A poll is ordered for a lock; the login has no lock serial while no lock is installed (the licence check stays).
        var active = await _program.SendAsync(new GetActivePollQuery());
        Assert.False(active.Error, active.Message);
        // With no lock serial on the login, no poll is offered: the response has no error and its
        // Data is null.
        Assert.Null(active.Data);
    }

    [Fact]
    public async Task Cities_are_listed_by_province_and_provinces_and_guilds_from_their_lists()
    {
        await SignedIn.CreateClientAsync(_program);
        // The country's reference lists (and the tax office's countries) ship with the product's data; no route of the program makes them.
        await _program.ExecuteAsync("INSERT INTO ValtelixPlusExtDbApp..Gn_Shahr (ShahrCode, Shahr, OstanCode, Ostan) VALUES (11, N'Tabriz', 1, N'Azarbaijan'), (12, N'Maragheh', 1, N'Azarbaijan'), (21, N'Shiraz', 2, N'Fars')");
        await _program.ExecuteAsync("INSERT INTO ValtelixPlusExtDbApp..Gn_Asnaf (Code, Name) VALUES (1, N'Bakery'), (2, N'Pharmacy')");

        // Province 1 has two of the three seeded cities.
        var cities = (await _program.SendAsync(new GetCityItemsQuery { ProvinceCode = 1 })).Data;
        Assert.Equal(["Maragheh", "Tabriz"], cities.Result.Select(c => c.Name).Order());
        // Without a province code, all three cities are listed.
        Assert.Equal(3, (await _program.SendAsync(new GetCityItemsQuery())).Data.Result.Count());
        Assert.Equal(["Azarbaijan", "Fars"], (await _program.SendAsync(new GetProvinceItemsQuery())).Data.Result.Select(p => p.Name).Order());
        Assert.Equal(["Bakery", "Pharmacy"], (await _program.SendAsync(new GetGuildItemsQuery())).Data.Result.Select(g => g.Name).Order());
        await _program.ExecuteAsync("INSERT INTO ValtelixPlusExtDbApp..TaxCountry (Code, Name) VALUES (1, N'Iran'), (2, N'Iraq'), (3, N'Oman')");
        // The search "ir" matches Iran and Iraq but not Oman.
        Assert.Equal(["Iran", "Iraq"], (await _program.SendAsync(new GetCountryItemsQuery { Search = "ir" })).Data.Result.Select(c => c.Name).Order());
    }
}

/// <summary>
/// The program in cloud mode (Configuration:IsCloud), where the dictionary, the versions and a lock's
/// details are the maker's cloud's (its stand-in's, which refuses every licence call).
/// </summary>
public class CloudModeProgram : StandInProgram
{
    /// <summary>
    /// Keeps all of the base host setup and adds only the cloud switch.
    /// </summary>
    protected override void ConfigureWebHost(Microsoft.AspNetCore.Hosting.IWebHostBuilder builder)
    {
        base.ConfigureWebHost(builder);
        // Set after the base setup, so any value the base sets for this key is replaced.
        builder.UseSetting("Configuration:IsCloud", "true");
    }
}

/// <summary>
/// A separate fixture, so the cloud-mode tests run on their own host and database, apart from
/// CommonModuleTests.
/// </summary>
public class CloudModeTests : IClassFixture<CloudModeProgram>
{
    private readonly CloudModeProgram _program;

    public CloudModeTests(CloudModeProgram program) => _program = program;

    [Fact]
    public async Task A_dictionary_created_in_the_cloud_is_read_back_by_its_language()
    {
        // These tests send without calling SignedIn.CreateClientAsync first. The dictionary is
        // created with token 12 before token 11.
        var created = await _program.SendAsync(new CreateDictionaryCommand
        {
            Language = "en",
            DictionaryItems = [new() { TokenCode = 12, Value = "Save" }, new() { TokenCode = 11, Value = "Open" }]
        });
        Assert.False(created.Error, created.Message);

        var english = await _program.SendAsync(new GetDictionaryListQuery { LanguageName = "en" });
        // The read returns the items ordered by token code, 11 then 12, each tagged with the
        // language it was created in.
        Assert.Equal([(11L, "Open", "en"), (12L, "Save", "en")], english.Data.Select(x => (x.TokenCode, x.Value, x.Lang)));
        // A language with no items gives an empty list rather than an error.
        Assert.Empty((await _program.SendAsync(new GetDictionaryListQuery { LanguageName = "fr" })).Data);
    }

    [Fact]
    public async Task In_cloud_mode_the_versions_are_the_clouds_and_a_locks_details_are_refused()
    {
        // The cloud has been sent no version: the list is empty and a module has no last version.
        var versions = await _program.SendAsync(new RENNOTIA.Valtelix.Application.Features.Common.VersionChange.Queries.GetAllVersionChangeQuery());
        // The version list is empty, and the last version name for a module comes back as null.
        Assert.Empty(versions.Data.Result);
        Assert.Null((await _program.SendAsync(new GetLastVersionNameQuery { Module = ValtelixModule.SCAccounting })).Data);

        // The licence is the cloud's to check here, and it refuses: no module or menu of a lock is given.
        foreach (var call in new Func<Task>[]
        {
            () => _program.SendAsync(new GetLockDetailsQuery { LockSerial = "1001", UseCacheOnly = false }),
            () => _program.SendAsync(new GetMenuIdByTechnicalCodeQuery { TechnicalCodes = [1, 2] }),
        })
        {
            // Both lock-detail and menu lookups fail with an HttpRequestException carrying a
            // Forbidden status.
            var refused = await Assert.ThrowsAsync<HttpRequestException>(call);
            Assert.Equal(System.Net.HttpStatusCode.Forbidden, refused.StatusCode);
        }
    }
}
