/*
 * Integration tests that drive the payroll module by sending its MediatR requests through the
 * StandInProgram fixture after a sign-in. Helpers build the reference data a ruling needs
 * (correspondent, workshop, service location, contract, education, position, insurance job,
 * accounts, wage factors) through the program's own commands. Plain SQL is used only for rows no
 * command makes. The fixture and its database are shared by every test in the class, so helpers
 * reuse rows they find, draw unique numbers from static counters and give each person a different
 * name. Failures that the program throws are caught and matched on their expected message text.
 */
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.Loan.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Enums.Salary;
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Features.Salary.InsuranceDisk.Query;
using RENNOTIA.Valtelix.Application.Features.Salary.TaxDisk.Queries;
using RENNOTIA.Valtelix.Application.Features.Salary.BankDisk.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using ClosedXML.Excel;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application.Features.General.Audience.Commands;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The payroll module on the stand-in: it has no routes, so its requests go through the started
/// program's IMediator in a signed-in scope.
/// </summary>
public class SalaryModuleTests : IClassFixture<StandInProgram>
{
    /// <summary>
    /// The started program shared by all tests of this class; rows written by one test stay visible
    /// to the next.
    /// </summary>
    private readonly StandInProgram _program;

    public SalaryModuleTests(StandInProgram program) => _program = program;

    /// <summary>
    /// Sends a request and asserts the response carries no Error, naming the request type and
    /// message on failure. It then returns Data. Requests that throw are not caught here; tests
    /// catch those themselves with ThrowsAnyAsync.
    /// </summary>
    private async Task<T> Ok<T>(MediatR.IRequest<BaseCommandResponse<T>> request)
    {
        var response = await _program.SendAsync(request);
        Assert.False(response.Error, request.GetType().Name + ": " + response.Message);
        return response.Data;
    }

    /// <summary>
    /// Only the sign-in side effect is kept; the client it returns is disposed at once, and the
    /// requests go through SendAsync.
    /// </summary>
    private async Task SignInAsync() => (await SignedIn.CreateClientAsync(_program)).Dispose();

    [Fact]
    public async Task Contract_types_are_made_read_updated_and_a_nameless_one_is_refused()
    {
        await SignInAsync();
        // The create commands answer the new code as a long; the queries below take narrower
        // types, hence the casts.
        var hourly = await Ok(new CreateContractTypeCommand { Name = "Hourly", IsHour = true, TaxEquivalentCode = 3 });
        var full = await Ok(new CreateContractTypeCommand { Name = "Full time", TaxEquivalentCode = 1 });
        Assert.NotEqual(hourly, full);

        var one = await Ok(new GetContractTypeQuery { Code = (int)hourly });
        Assert.True(one.IsHour);
        await Ok(new UpdateContractTypeCommand { Code = (int)full, Name = "Full time staff", TaxEquivalentCode = 1 });
        var list = await Ok(new GetAllContractTypeQuery());
        Assert.Contains(list.Result, x => x.Name == "Full time staff");
        // The items query matches "Hour" against the name, so it finds the hourly type.
        Assert.Contains((await Ok(new GetContractTypeItemsQuery { Search = "Hour" })).Result, x => x.Code == hourly);

        // A nameless type does not come back as an error response but is thrown, so the expected
        // validation message is matched in the exception text, including inner exceptions.
        var error = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new CreateContractTypeCommand { Name = "" }));
        Assert.Contains("نام نوع قرارداد وارد نشده است", error.ToString());
    }

    [Fact]
    public async Task Education_types_insurance_jobs_positions_and_loan_types_are_made_and_listed()
    {
        await SignInAsync();
        var diploma = await Ok(new CreateEducationTypeCommand { Name = "Diploma", TaxEquivalentCode = 2 });
        await Ok(new CreateEducationTypeCommand { Name = "Bachelor", TaxEquivalentCode = 4 });
        // TaxEquivalentCode 2 is expected to read back under its fixed equivalent name, not the
        // name given to the type.
        Assert.Equal("دیپلم", (await Ok(new GetEducationTypeQuery { Code = (short)diploma })).TaxEquivalentName);

        var welder = await Ok(new CreateInsuranceJobCommand { Name = "Welder", InsuranceCode = "7212" });
        await Ok(new CreateInsuranceJobCommand { Name = "Clerk", InsuranceCode = "4110" });
        Assert.Equal("7212", (await Ok(new GetInsuranceJobQuery { Code = (int)welder })).InsuranceCode);
        Assert.Contains((await Ok(new GetAllInsuranceJobQuery())).Result, x => x.Name == "Clerk");

        await Ok(new CreateOrganizationalPositionCommand { Name = "Manager" });
        await Ok(new CreateOrganizationalPositionCommand { Name = "Operator" });
        Assert.Contains((await Ok(new GetAllOrganizationalPositionQuery())).Result, x => x.Name == "Operator");

        var housing = await Ok(new CreateLoanTypeCommand { Name = "Housing" });
        await Ok(new CreateLoanTypeCommand { Name = "Emergency" });
        Assert.Equal("Housing", (await Ok(new GetLoanTypeQuery { Code = (int)housing })).Name);
        // Emergency was made after Housing, and the max-code answer is expected to be greater than
        // housing + 1.
        Assert.True(await Ok(new GetLoanTypeMaxCodeQuery()) > housing + 1);
    }

    [Fact]
    public async Task Workshops_service_locations_and_treaty_rows_are_made_and_listed()
    {
        await SignInAsync();
        // A workshop's manager is a correspondent, and its insurance account must exist, so both
        // are made before the workshop.
        var manager = await CorrespondentAsync("Reza", "Karimi");
        await SubsidiaryAsync(3101, "Insurance payable");
        await Ok(new CreateWorkshopCommand { Code = 10000001, Name = "North plant", Address = "Road 1", Tel = "021", CorrespondentCode = manager, InsuranceSubsidiaryAccountCode = 3101 });
        await Ok(new CreateWorkshopCommand { Code = 10000002, Name = "South plant", Address = "Road 2", CorrespondentCode = manager, InsuranceSubsidiaryAccountCode = 3101 });
        var north = await Ok(new GetWorkshopQuery { Code = 10000001 });
        // The workshop reads back with the manager's first and last name joined and the account's
        // name looked up from its code.
        Assert.Equal(("Road 1", "Reza Karimi", "Insurance payable"), (north.Address, north.CorrespondentName, north.InsuranceSubsidiaryAccountName));
        Assert.Contains((await Ok(new GetAllWorkshopQuery())).Result, x => x.Name == "South plant");

        var office = await Ok(new CreateServiceLocationCommand { Name = "Head office", State = 1 });
        await Ok(new CreateServiceLocationCommand { Name = "Free zone", State = 3 });
        Assert.Equal("Head office", (await Ok(new GetServiceLocationQuery { Code = (int)office })).Name);
        Assert.Contains((await Ok(new GetAllServiceLocationQuery())).Result, x => x.Name == "Free zone");

        // Treaty rows take their code from the command instead of having one assigned.
        await Ok(new CreateTreatyRowCommand { Code = 1, Name = "Row one" });
        await Ok(new CreateTreatyRowCommand { Code = 2, Name = "Row two" });
        Assert.Equal("Row two", (await Ok(new GetTreatyRowQuery { Code = 2 })).Name);
        Assert.Contains((await Ok(new GetTreatyRowItemsQuery())).Result, x => x.Name == "Row one");
    }

    /// <summary>
    /// A subsidiary account, with its group and ledger (the code's first one and two digits), made through the Accounting
    /// module's commands; the login carries the chart's code lengths (group 1 digit, ledger 2, subsidiary 4).
    /// </summary>
    private async Task SubsidiaryAsync(long code, string name)
    {
        // Signs in with the chart coding before any account command, because the group, ledger and
        // subsidiary lengths come from that login.
        await SignedIn.SignInWithChartCodingAsync(_program);
        // An account already made by an earlier call or test is kept, since all tests share one
        // database. 3101, for example, needs group 3 and ledger 31.
        if ((await _program.QueryAsync<long>("SELECT Code FROM Tblmoain WHERE Code = @Code", new { Code = code })).Any()) return;
        // Group and ledger are made only when missing, so several subsidiaries can share them.
        if (!(await _program.QueryAsync<long>("SELECT Code FROM Hesab_Groups WHERE Code = @Code", new { Code = code / 1000 })).Any())
            await Ok(new CreateGroupAccountCommand { Code = code / 1000, Name = "Group " + code / 1000 });
        if (!(await _program.QueryAsync<long>("SELECT Code FROM Tblkol WHERE Code = @Code", new { Code = code / 100 })).Any())
            await Ok(new CreateLedgerAccountCommand { Code = code / 100, GroupAccountCode = code / 1000, Name = "Ledger " + code / 100 });
        await Ok(new CreateSubsidiaryAccountCommand { Code = code, LedgerAccountCode = code / 100, Name = name, DetailAccountGroupCodes = [] });
    }

    /// <summary>The sheet a request writes for download under the site's web folder (made in the data folder), opened by the link it answers.</summary>
    private async Task<XLWorkbook> SheetAsync(MediatR.IRequest<BaseCommandResponse<string>> request)
    {
        // The test host may have no web root, so one is made under the data folder on first use;
        // later calls keep the path already set.
        var site = _program.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.IWebHostEnvironment>();
        site.WebRootPath ??= Directory.CreateDirectory(Path.Combine(_program.DataFolder, "wwwroot")).FullName;
        // The response is a site-relative link that starts with "/". It is trimmed so that
        // Path.Combine does not treat it as rooted and drop the web root.
        return new XLWorkbook(Path.Combine(site.WebRootPath, (await Ok(request)).TrimStart('/')));
    }

    /// <summary>
    /// A static counter shared across calls, so that each correspondent gets a different national
    /// code.
    /// </summary>
    private static long _nextCorrespondent = 100;

    /// <summary>A correspondent (TarafH), made by the General module's command; personnel and workshop managers are correspondents.</summary>
    private Task<long> CorrespondentAsync(string name, string family) => Ok(new CreateAudienceCommand
        { FirstName = name, LastName = family, NationalCode = "00" + Interlocked.Increment(ref _nextCorrespondent), BirthDate = "1370/01/01", IsActive = true });

    /// <summary>
    /// The codes one person's ruling ties together, returned so tests can make further rows against
    /// the same workshop, contract and ruling.
    /// </summary>
    private sealed record Payroll(long Workshop, int ServiceLocation, int Contract, long Personnel, long Ruling);

    /// <summary>
    /// What a ruling points at, made through the program's commands, and one person with a ruling from
    /// 1403/01/01 of the given base amount. The employment type is a fixed list no command makes.
    /// </summary>
    private async Task<Payroll> PayrollAsync(string name, decimal baseAmount)
    {
        await SignInAsync();
        // EmploymentTypeCode 1 is used below, and the test database may not have that row, so it
        // is inserted only when absent.
        await _program.ExecuteAsync("INSERT INTO Hd_TypesRuling (Code, Description) SELECT 1, N'Permanent' WHERE NOT EXISTS (SELECT 1 FROM Hd_TypesRuling WHERE Code = 1)");
        var manager = await CorrespondentAsync("Manager of", name);
        // Each call has a new manager, so 20000000 plus the manager's code gives every call its
        // own workshop code.
        var workshop = 20000000 + manager;
        await Ok(new CreateWorkshopCommand { Code = workshop, Name = "Plant of " + name, CorrespondentCode = manager, InsuranceSubsidiaryAccountCode = 1 });
        var location = (int)await Ok(new CreateServiceLocationCommand { Name = "Office of " + name, State = 1 });
        var contract = (int)await Ok(new CreateContractTypeCommand { Name = "Contract of " + name, TaxEquivalentCode = 1 });
        var education = (short)await Ok(new CreateEducationTypeCommand { Name = "Education of " + name, TaxEquivalentCode = 2 });
        var position = (int)await Ok(new CreateOrganizationalPositionCommand { Name = "Position of " + name });
        var job = (int)await Ok(new CreateInsuranceJobCommand { Name = "Job of " + name, InsuranceCode = "1" });
        var personnel = await CorrespondentAsync(name, "Payroll");
        await Ok(new CreatePersonnelCommand { CorrespondentCode = personnel, StartDateLocal = "1403/01/01", MaritalStatus = MaritalStatus.Married, Gender = 2, FatherName = "Father of " + name });
        // The ruling's base is baseAmount and its housing is 1,000,000; later tests rely on that
        // sum, for example 10,000,000 + 1,000,000 = 11,000,000 as a month's total.
        var ruling = await Ok(new CreateWageRulingCommand
        {
            PersonnelCode = personnel, RulingNumber = "R-" + personnel, FromDateLocal = "1403/01/01", ContractCode = contract, MaritalStatus = 2,
            EducationTypeCode = education, OrganizationalPositionCode = position, InsuranceJobCode = job, WorkshopCode = workshop,
            ServiceLocationCode = location, EmploymentTypeCode = 1, InsuranceType = 2, ExemptionTypeCode = 1, CategoryCode = 1, ExceptionTypeCode = 1,
            BaseAmount = baseAmount, HousingAmount = 1_000_000m, Summary = "", FieldOfStudy = ""
        });
        return new Payroll(workshop, location, contract, personnel, ruling);
    }

    [Fact]
    public async Task Personnel_are_made_read_listed_and_a_taken_insurance_number_is_refused()
    {
        var first = await PayrollAsync("Ali", 10_000_000m);
        var second = await PayrollAsync("Sara", 12_000_000m);

        var ali = await Ok(new GetPersonnelQuery { Code = first.Personnel });
        // The read joins the correspondent's first and last names and turns Gender 2 into its
        // fixed display word.
        Assert.Equal(("Ali Payroll", "Father of Ali", "آقا"), (ali.Name, ali.FatherName, ali.GenderName));
        Assert.Contains((await Ok(new GetAllPersonnelQuery { Filter = "", Sort = "" })).Result, x => x.Code == second.Personnel);
        Assert.Contains((await Ok(new GetPersonnelItemsQuery { Search = "Sara" })).Result, x => x.Code == second.Personnel);

        // The first person takes insurance number "555", so another person's create with the same
        // number must throw the expected duplicate message.
        await Ok(new UpdatePersonnelCommand { CorrespondentCode = first.Personnel, StartDateLocal = "1403/01/01", InsuranceNumber = "555", MaritalStatus = MaritalStatus.Single, Gender = 2 });
        var error = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new CreatePersonnelCommand { CorrespondentCode = 999, StartDateLocal = "1403/01/01", InsuranceNumber = "555" }));
        Assert.Contains("شماره بیمه تکراری است", error.ToString());
    }

    [Fact]
    public async Task Wage_rulings_are_read_listed_numbered_and_found_for_a_month_without_a_receipt()
    {
        var first = await PayrollAsync("Hamid", 9_000_000m);
        var second = await PayrollAsync("Mina", 11_000_000m);

        var ruling = await Ok(new GetWageRulingQuery { Code = first.Ruling });
        // SumRuling adds the housing amount to the base: 9,000,000 + 1,000,000 = 10,000,000.
        Assert.Equal((first.Personnel, 9_000_000m, 10_000_000m), (ruling.PersonnelCode, ruling.BaseAmount, ruling.SumRuling));
        Assert.Single((await Ok(new GetAllWageRulingQuery { PersonnelCode = second.Personnel })).Result);
        // Ruling numbers are expected to be issued past the second person's code.
        Assert.True(await Ok(new GetWageRulingMaxNumberQuery()) > second.Personnel);

        // Month 2 has no receipt yet, so the second person's ruling is the only one found in that
        // workshop.
        var none = await Ok(new GetNoneReceiptWageRulingQuery { Filter = "", Sort = "", Year = 1403, Month = 2, WorkshopCode = second.Workshop });
        Assert.Equal(second.Ruling, Assert.Single(none.Result).Code);
        // The sheet's row 1 holds headers, and row 2 holds the one ruling's values in the order
        // the Columns string names them.
        using (var sheet = await SheetAsync(new ExportExcelNoneReceiptWageRulingQuery { Filter = "", Sort = "", Columns = "RulingNumber,PersonnelName", Year = 1403, Month = 2, WorkshopCode = second.Workshop }))
            Assert.Equal(("R-" + second.Personnel, "Mina Payroll"), (sheet.Worksheets.First().Cell(2, 1).GetString(), sheet.Worksheets.First().Cell(2, 2).GetString()));
        var people = await Ok(new GetPersonnelWithWageRulingItemsQuery { YearMonth = 140302, WorkshopCode = first.Workshop });
        Assert.Equal(first.Ruling, Assert.Single(people.Result).WageRulingCode);

        // A ruling that ended in an earlier month is not found.
        var old = await Ok(new GetWageRulingQuery { Code = second.Ruling });
        // The update sets an end date inside month 1, so in month 2 the ruling no longer counts.
        await Ok(new UpdateWageRulingCommand
        {
            Code = second.Ruling, RulingNumber = old.RulingNumber, FromDateLocal = "1403/01/01", ToDateLocal = "1403/01/31", ContractCode = old.ContractCode, MaritalStatus = 2,
            EducationTypeCode = old.EducationTypeCode, OrganizationalPositionCode = old.OrganizationalPositionCode ?? 0, InsuranceJobCode = old.InsuranceJobCode, WorkshopCode = second.Workshop,
            ServiceLocationCode = second.ServiceLocation, EmploymentTypeCode = 1, InsuranceType = 2, ExemptionTypeCode = 1, CategoryCode = 1, ExceptionTypeCode = 1, BaseAmount = 11_000_000m, Summary = "", FieldOfStudy = ""
        });
        Assert.Empty((await Ok(new GetNoneReceiptWageRulingQuery { Filter = "", Sort = "", Year = 1403, Month = 2, WorkshopCode = second.Workshop })).Result);
        Assert.Empty((await Ok(new GetPersonnelWithWageRulingItemsQuery { YearMonth = 140302, WorkshopCode = second.Workshop })).Result);
    }

    [Fact]
    public async Task Contract_rules_are_made_per_month_span_and_an_overlapping_span_is_refused()
    {
        var payroll = await PayrollAsync("Omid", 8_000_000m);
        // Two spans cover months 1 to 6 and 7 to 12 of the year.
        await Ok(new CreateContractTypeDetailCommand { ContractTypeCode = payroll.Contract, StartYearMonth = 140301, EndYearMonth = 140306, PersonnelInsuranceCoefficient = 7, EmployerInsuranceCoefficient = 20 });
        await Ok(new CreateContractTypeDetailCommand { ContractTypeCode = payroll.Contract, StartYearMonth = 140307, EndYearMonth = 140312, PersonnelInsuranceCoefficient = 7 });
        var rules = await Ok(new GetAllContractTypeDetailQuery { ContractTypeCode = payroll.Contract });
        Assert.Equal(new[] { 140301, 140307 }, rules.Result.Select(x => x.StartYearMonth).OrderBy(x => x));

        // Months 5 to 8 overlap both spans and are refused with a message containing the expected
        // duplicate word.
        var error = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new CreateContractTypeDetailCommand { ContractTypeCode = payroll.Contract, StartYearMonth = 140305, EndYearMonth = 140308 }));
        Assert.Contains("تکراری", error.ToString());
        // Month 00 is no month.
        var monthZero = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new CreateContractTypeDetailCommand { ContractTypeCode = payroll.Contract, StartYearMonth = 140400, EndYearMonth = 140406 }));
        // A month of 00 fails the start-month check with its expected message.
        Assert.Contains("ماه شروع بیمه درست وارد نشده است", monthZero.ToString());
    }

    [Fact]
    public async Task Tax_rates_are_made_with_their_brackets_and_read_back()
    {
        await SignInAsync();
        // A rate of 0 up to 10,000,000 and 10 above it; the receipt tests below rely on this
        // bracket shape.
        var code = await Ok(new CreateTaxRateCommand
        {
            StartYearMonth = 140201, EndYearMonth = 140212, Summary = "1402",
            Details = new[] { new TaxRateDetailParamDto { FromAmount = 0, ToAmount = 10_000_000, Rate = 0 }, new TaxRateDetailParamDto { FromAmount = 10_000_000, ToAmount = 1_000_000_000, Rate = 10 } }
        });
        await Ok(new CreateTaxRateCommand { StartYearMonth = 140101, EndYearMonth = 140112, Summary = "1401", Details = new[] { new TaxRateDetailParamDto { FromAmount = 0, ToAmount = 1_000_000_000, Rate = 5 } } });

        var rate = await Ok(new GetTaxRateQuery { Code = (int)code });
        // Brackets are read back with the rate; order is not assumed, hence OrderBy.
        Assert.Equal(new[] { 0m, 10m }, rate.Details.Select(x => x.Rate).OrderBy(x => x));
        Assert.Contains((await Ok(new GetAllTaxRateQuery())).Result, x => x.Summary == "1401");
    }

    [Fact]
    public async Task Loans_are_made_with_installments_settled_by_hand_and_listed()
    {
        var payroll = await PayrollAsync("Nima", 8_000_000m);
        var type = (int)await Ok(new CreateLoanTypeCommand { Name = "Loan of Nima" });
        var installments = new[] { new LoanInstallmentCommandDto { DateLocal = "1404/02/01", Amount = 500_000 }, new LoanInstallmentCommandDto { DateLocal = "1404/03/01", Amount = 500_000 } };
        // Two installments of 500,000 make up the 1,000,000 loan, so nothing is settled and the
        // remainder is still the whole loan.
        var code = await Ok(new CreateLoanCommand { PersonnelCode = payroll.Personnel, LoanTypeCode = type, LoanAmount = 1_000_000, InstallmentAmount = 500_000, StartDateLocal = "1404/02/01", Installments = installments });
        await Ok(new CreateLoanCommand { PersonnelCode = payroll.Personnel, LoanTypeCode = type, LoanAmount = 300_000, InstallmentAmount = 300_000, StartDateLocal = "1404/02/01", Installments = new[] { new LoanInstallmentCommandDto { DateLocal = "1404/02/01", Amount = 300_000 } } });

        var loan = await Ok(new GetLoanQuery { Code = code });
        Assert.Equal(("Nima Payroll", 1_000_000L), (loan.Loan.PersonnelName, loan.Loan.RemainedAmount));
        var first = loan.Installments.OrderBy(x => x.DateLocal).First();
        // Settling by hand marks one installment paid; the state is read back as its fixed display
        // text.
        await Ok(new LoanSettleCommand { Code = code, InstallmentCode = first.Code, IsSettled = true });
        Assert.Equal("پرداخت شده", (await Ok(new GetLoanQuery { Code = code })).Installments.Single(x => x.Code == first.Code).State);
        // Both loans are listed for the person; the single-installment one counts too.
        Assert.Equal(2, (await Ok(new GetAllLoanQuery())).Result.Count(x => x.PersonnelName == "Nima Payroll"));
    }

    /// <summary>
    /// Static counter for factor codes made here, starting above 10; shared across tests and cast
    /// to short.
    /// </summary>
    private static int _nextFactor = 10;

    /// <summary>A wage factor (HD_RevenueTypes), one a LatinName: the program ships them and has no command that makes one.</summary>
    private async Task<short> FactorAsync(string name, string latinName, WageFactorType type, bool isAmount = false)
    {
        // Factors are found by LatinName, so every test asking for the same LatinName shares one
        // row and its settings.
        var existing = (await _program.QueryAsync<short>("SELECT Code FROM HD_RevenueTypes WHERE LatinName = @LatinName", new { LatinName = latinName })).ToList();
        if (existing.Count > 0) return existing[0];
        var code = (short)Interlocked.Increment(ref _nextFactor);
        // Priority is set to the code. IsDay is the opposite of IsAmount, so a non-amount factor
        // counts days. State stores the WageFactorType number.
        await _program.ExecuteAsync("INSERT INTO HD_RevenueTypes (Code, Name, LatinName, State, Priority, IsActive, IsAmount, IsDec, IsDay) VALUES (@Code, @Name, @LatinName, @State, @Code, 1, @IsAmount, 0, @IsDay)",
            new { Code = code, Name = name, LatinName = latinName, State = (int)type, IsAmount = isAmount, IsDay = !isAmount });
        return code;
    }

    [Fact]
    public async Task Wage_factors_are_updated_by_their_type_and_listed()
    {
        await SignInAsync();
        var extra = await FactorAsync("Extra 1", "EtcExtAmount1", WageFactorType.Ruling, isAmount: true);
        var total = await FactorAsync("Total", "TotalAmount", WageFactorType.Computational, isAmount: true);

        // Updates address a factor by code; name, priority and tax flag read back as sent.
        await Ok(new UpdateWageFactorCommand { Code = extra, Name = "Food allowance", Priority = 3, HasTax = true, IsActive = true });
        var read = await Ok(new GetWageFactorQuery { Code = extra });
        Assert.Equal(("Food allowance", true, (short)3), (read.Name, read.HasTax, read.Priority));

        // The total always prints on the receipt and keeps its name.
        await Ok(new UpdateWageFactorCommand { Code = total, Name = "Renamed", Priority = 1, IsReceiptPrint = false });
        var totalRead = await Ok(new GetWageFactorQuery { Code = total });
        Assert.Equal(("Total", true), (totalRead.Name, totalRead.IsReceiptPrint));
        Assert.Contains((await Ok(new GetAllWageFactorQuery { Filter = "", Sort = "" })).Result, x => x.LatinName == "TotalAmount");
        // The items query filters by factor type, so the ruling-type factor made above is among
        // them.
        Assert.Contains((await Ok(new GetWageFactorItemsQuery { Type = WageFactorType.Ruling })).Result, x => x.Code == extra);
    }

    [Fact]
    public async Task Personnel_performance_is_entered_per_month_and_listed()
    {
        var payroll = await PayrollAsync("Kian", 7_000_000m);
        var overtime = await FactorAsync("Overtime hours", "ExtWorkCount", WageFactorType.Performance);
        var mission = await FactorAsync("Mission days", "MissionDays", WageFactorType.Performance);
        // One request holds several rows: the hour goes on the overtime factor and the day on the
        // mission factor.
        await Ok(new CreatePersonnelPerformanceCommand
        {
            Data = new[]
            {
                new PersonnelPerformanceParamDto { PersonnelCode = payroll.Personnel, WorkshopCode = payroll.Workshop, YearMonth = 140303, Type = overtime, Hour = 12 },
                new PersonnelPerformanceParamDto { PersonnelCode = payroll.Personnel, WorkshopCode = payroll.Workshop, YearMonth = 140303, Type = mission, Day = 2 }
            }
        });
        var list = await Ok(new GetAllPersonnelPerformanceQuery { Filter = "", Sort = "", WorkshopCode = payroll.Workshop, Year = 1403, Month = 3 });
        // The mission row has no hour, so it reads back null rather than zero.
        Assert.Equal(new short?[] { 12, null }, list.Result.OrderBy(x => x.Type).Select(x => x.Hour));
        var overtimeRow = list.Result.Single(x => x.Type == overtime);
        Assert.Equal(("Kian Payroll", "Overtime hours"), (overtimeRow.PersonnelName, overtimeRow.TypeName));

        // Entering a month's performance again replaces what that type held for the person.
        await Ok(new CreatePersonnelPerformanceCommand { Data = new[] { new PersonnelPerformanceParamDto { PersonnelCode = payroll.Personnel, WorkshopCode = payroll.Workshop, YearMonth = 140303, Type = overtime, Hour = 5 } } });
        // The second entry overwrites the person's overtime for that month, so one row with 5
        // hours remains.
        var again = await Ok(new GetAllPersonnelPerformanceQuery { Filter = "", Sort = "", WorkshopCode = payroll.Workshop, Type = overtime });
        Assert.Equal((short?)5, Assert.Single(again.Result).Hour);
    }

    [Fact]
    public async Task The_years_amount_is_the_years_factors_for_the_days_worked_in_the_year()
    {
        var payroll = await PayrollAsync("Farid", 10_000_000m);
        var baseFactor = await FactorAsync("BaseAmount", "BaseAmount", WageFactorType.Ruling, isAmount: true);
        // The base factor is marked HasYearsEffect, which makes it count toward the years amount.
        await Ok(new UpdateWageFactorCommand { Code = baseFactor, Name = "BaseAmount", Priority = baseFactor, HasYearsEffect = true, HasInsurance = true, IsActive = true });
        var days = await FactorAsync("Days worked", "QtyDayWork", WageFactorType.Performance);
        await Ok(new CreatePersonnelPerformanceCommand { Data = new[] { new PersonnelPerformanceParamDto { PersonnelCode = payroll.Personnel, WorkshopCode = payroll.Workshop, YearMonth = 140301, Type = days, Day = 30 } } });

        // Thirty days worked in month 1, asked at month 12. The expected amount is 10,000,000 × 30
        // divided by the year's day count from PersianCalendar, rounded to whole units.
        var amounts = await Ok(new CalculatePersonnelPerformanceQuery { YearMonth = 140312, WorkshopCode = payroll.Workshop, WageFactorLatinName = "YearsAmount" });
        var daysOfYear = new System.Globalization.PersianCalendar().GetDaysInYear(1403);
        Assert.Equal(Math.Round(10_000_000m * 30 / daysOfYear, 0), Assert.Single(amounts.Result).Amount);
    }

    /// <summary>A person with a ruling of 10,000,000 base and 1,000,000 housing, under the month's insurance rule and tax brackets.</summary>
    private async Task<Payroll> ReceiptPayrollAsync(string name)
    {
        var payroll = await PayrollAsync(name, 10_000_000m);
        // The month's contract rule gives 7% for the person, 20% for the employer and 3%
        // unemployment insurance, for months 1 to 12.
        await Ok(new CreateContractTypeDetailCommand { ContractTypeCode = payroll.Contract, StartYearMonth = 140301, EndYearMonth = 140312, PersonnelInsuranceCoefficient = 7, EmployerInsuranceCoefficient = 20, UnemploymentInsuranceCoefficient = 3 });
        // The tax brackets are made only once, because every receipt test shares them through the
        // one database.
        if (!(await _program.QueryAsync<int>("SELECT Code FROM Hd_TaxRates WHERE StartYearMonth = 140301")).Any())
            await Ok(new CreateTaxRateCommand
            {
                StartYearMonth = 140301, EndYearMonth = 140312, Summary = "1403",
                Details = new[] { new TaxRateDetailParamDto { FromAmount = 0, ToAmount = 10_000_000, Rate = 0 }, new TaxRateDetailParamDto { FromAmount = 10_000_000, ToAmount = 1_000_000_000, Rate = 10 } }
            });
        return payroll;
    }

    [Fact]
    public async Task Wage_receipts_are_calculated_listed_and_deleted()
    {
        var ali = await ReceiptPayrollAsync("Arash");
        var loanType = (int)await Ok(new CreateLoanTypeCommand { Name = "Loan of Arash" });
        var loan = await Ok(new CreateLoanCommand
        {
            PersonnelCode = ali.Personnel, LoanTypeCode = loanType, LoanAmount = 1_000_000, InstallmentAmount = 500_000, StartDateLocal = "1403/02/01",
            Installments = new[] { new LoanInstallmentCommandDto { DateLocal = "1403/02/10", Amount = 500_000 }, new LoanInstallmentCommandDto { DateLocal = "1403/03/10", Amount = 500_000 } }
        });
        // The receipt for month 2 takes the installment dated in that month and links it to the
        // receipt.
        await Ok(new CreateWageReceiptCommand { WageRulingCode = ali.Ruling, WorkshopCode = ali.Workshop, YearMonth = 140302 });

        var receipt = Assert.Single((await Ok(new GetAllWageReceiptQuery { Filter = "", Sort = "", WorkshopCode = ali.Workshop, Year = 1403, Month = 2 })).Result);
        // 11,000,000 for 30 days; 7% insurance; 10% tax on what passes 10,000,000 after it; the month's installment.
        Assert.Equal((11_000_000L, 770_000L, 23_000L, 500_000L, 500_000L, 9_707_000L),
            (receipt.TotalAmount, receipt.InsureAmountPer, receipt.TaxAmount, receipt.LoanInstallment, receipt.LoanRemain, receipt.NetTotalAmount));
        // The employer's share is 20% of 11,000,000, which is 2,200,000.
        Assert.Equal(("Arash Payroll", 2_200_000L), (receipt.PersonnelName, (await Ok(new GetWageReceiptQuery { Code = receipt.Code })).InsureAmountWork));
        Assert.Contains((await Ok(new GetLoanQuery { Code = loan })).Installments, x => x.WageReceiptCode == receipt.Code);

        // Deleting the receipt removes it and also frees the installments it had taken.
        await Ok(new DeleteWageReceiptCommand { Code = receipt.Code });
        Assert.Empty((await Ok(new GetAllWageReceiptQuery { Filter = "", Sort = "", WorkshopCode = ali.Workshop })).Result);
        Assert.All((await Ok(new GetLoanQuery { Code = loan })).Installments, x => Assert.Null(x.WageReceiptCode));
    }

    [Fact]
    public async Task A_wage_receipt_pays_the_days_worked_and_needs_a_contract_rule_for_its_month()
    {
        var payroll = await ReceiptPayrollAsync("Dara");
        var days = await FactorAsync("Days worked", "QtyDayWork", WageFactorType.Performance);
        await Ok(new CreatePersonnelPerformanceCommand { Data = new[] { new PersonnelPerformanceParamDto { PersonnelCode = payroll.Personnel, WorkshopCode = payroll.Workshop, YearMonth = 140304, Type = days, Day = 15 } } });
        // 15 days of a 30-day month pay half of 11,000,000, which is 5,500,000. After 7% insurance
        // that stays under 10,000,000, so the tax is zero.
        await Ok(new CreateWageReceiptCommand { WageRulingCode = payroll.Ruling, WorkshopCode = payroll.Workshop, YearMonth = 140304 });
        var receipt = Assert.Single((await Ok(new GetAllWageReceiptQuery { Filter = "", Sort = "", WorkshopCode = payroll.Workshop })).Result);
        Assert.Equal((15, 5_500_000L, 0L), (receipt.QtyDayWork, receipt.TotalAmount, receipt.TaxAmount));

        // Calculating the month again replaces its receipt.
        await Ok(new CreateWageReceiptCommand { WageRulingCode = payroll.Ruling, WorkshopCode = payroll.Workshop, YearMonth = 140304 });
        Assert.Single((await Ok(new GetAllWageReceiptQuery { Filter = "", Sort = "", WorkshopCode = payroll.Workshop })).Result);

        // The contract type's rules end with 1403.
        var error = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new CreateWageReceiptCommand { WageRulingCode = payroll.Ruling, WorkshopCode = payroll.Workshop, YearMonth = 140401 }));
        Assert.Contains("Dara Payroll", error.ToString());
    }

    [Fact]
    public async Task Summary_forms_gather_receipts_and_are_listed_in_the_fiscal_year()
    {
        var first = await ReceiptPayrollAsync("Babak");
        await Ok(new CreateWageReceiptCommand { WageRulingCode = first.Ruling, WorkshopCode = first.Workshop, YearMonth = 140305 });
        var receipts = (await Ok(new GetAllWageReceiptQuery { Filter = "", Sort = "", WorkshopCode = first.Workshop })).Result.Select(x => x.Code).ToList();

        // Type 1 is the insurance form and type 2 the tax form; both may gather the same receipts.
        var insurance = await Ok(new CreateSummaryFormCommand { Name = "Insurance 1403/05", Year = 1403, Month = 5, Summary = "", Type = 1, WorkshopCode = first.Workshop, WageReceiptCodes = receipts });
        await Ok(new CreateSummaryFormCommand { Name = "Tax 1403/05", Year = 1403, Month = 5, Summary = "", Type = 2, WorkshopCode = first.Workshop, WageReceiptCodes = receipts });

        var form = await Ok(new GetSummaryFormQuery { Code = insurance });
        Assert.Equal(receipts, form.WageReceipts);
        // YearMonth joins the year and month. The type reads back as its fixed display name.
        Assert.Equal((140305, 1L, "بیمه"), (form.SummaryForm.YearMonth, form.SummaryForm.ReceiptCount, form.SummaryForm.TypeName));
        Assert.Contains((await Ok(new GetAllSummaryFormQuery { Filter = "", Sort = "" })).Result, x => x.Name == "Tax 1403/05");
    }

    /// <summary>Two people's receipts of 1403/06 in one workshop, gathered by a summary form of the given type.</summary>
    private async Task<(long Form, Payroll First, Payroll Second)> SummaryOfTwoAsync(string first, string second, byte type)
    {
        var one = await ReceiptPayrollAsync(first);
        var two = await ReceiptPayrollAsync(second);
        // Moves the second person's ruling into the first person's workshop and contract with a
        // base of 20,000,000, so both people's month-6 receipts fall in one workshop.
        await Ok(new UpdateWageRulingCommand
        {
            Code = two.Ruling, RulingNumber = "R-" + two.Personnel, FromDateLocal = "1403/01/01", ContractCode = one.Contract, MaritalStatus = 2,
            EducationTypeCode = 1, OrganizationalPositionCode = 1, InsuranceJobCode = 1, WorkshopCode = one.Workshop, ServiceLocationCode = one.ServiceLocation,
            EmploymentTypeCode = 1, InsuranceType = 2, ExemptionTypeCode = 1, CategoryCode = 1, ExceptionTypeCode = 1, BaseAmount = 20_000_000m, HousingAmount = 1_000_000m, Summary = "", FieldOfStudy = ""
        });
        foreach (var p in new[] { one, two })
        {
            // A start in month 6, an insurance number and IncludeInTaxDisk are what the disk
            // queries read for each person.
            await Ok(new UpdatePersonnelCommand { CorrespondentCode = p.Personnel, StartDateLocal = "1403/06/01", MaritalStatus = MaritalStatus.Married, Gender = 1, InsuranceNumber = "I" + p.Personnel, IncludeInTaxDisk = true });
            await Ok(new CreateWageReceiptCommand { WageRulingCode = p.Ruling, WorkshopCode = one.Workshop, YearMonth = 140306 });
        }
        var receipts = (await Ok(new GetAllWageReceiptQuery { Filter = "", Sort = "", WorkshopCode = one.Workshop, Year = 1403, Month = 6 })).Result.Select(x => x.Code).ToList();
        // Exactly the two receipts of month 6 in that workshop are expected; the form below
        // gathers them.
        Assert.Equal(2, receipts.Count);
        var form = await Ok(new CreateSummaryFormCommand { Name = "Form of " + first, Year = 1403, Month = 6, Summary = "", Type = type, WorkshopCode = one.Workshop, WageReceiptCodes = receipts });
        return (form, one, two);
    }

    [Fact]
    public async Task The_insurance_disk_lists_a_summary_forms_people_and_the_workshop_totals()
    {
        await SignInAsync();
        // Only factors flagged HasInsurance count toward insurable wages, so base and housing are
        // flagged before the receipts are made.
        foreach (var latinName in new[] { "BaseAmount", "HousingAmount" })
        {
            var code = await FactorAsync(latinName, latinName, WageFactorType.Ruling, isAmount: true);
            await Ok(new UpdateWageFactorCommand { Code = code, Name = latinName, Priority = code, HasInsurance = true, IsActive = true });
        }
        var (form, first, _) = await SummaryOfTwoAsync("Parsa", "Roya", 1);

        var disk = await Ok(new GetInsuranceDiskQuery { SummaryFormCode = form });
        // Base 10,000,000 and 20,000,000, housing 1,000,000 each, at 7% for the people's share.
        Assert.Equal((2L, 32_000_000L, 2_240_000L, 60L), (disk.DSKKAR.DSK_NUM, disk.DSKKAR.DSK_TMAH, disk.DSKKAR.DSK_TBIME, disk.DSKKAR.DSK_TDD));
        // The workshop id is left-padded with zeros to ten characters.
        Assert.Equal(first.Workshop.ToString().PadLeft(10, '0'), disk.DSKKAR.DSK_ID);
        Assert.Equal(new[] { "Parsa", "Roya" }, disk.DSKWOR.Result.Select(x => x.DSW_FNAME).OrderBy(x => x));
        // The first six characters of a person's start date are the year and month.
        Assert.Equal("140306", disk.DSKWOR.Result.First().DSW_SDATE?[..6]);
        Assert.NotEmpty((await Ok(new GetInsuranceDiskKeyValueQuery { SummaryFormCode = form })).DSKKAR.Result);
    }

    [Fact]
    public async Task The_tax_disk_lists_a_summary_forms_receipts_and_people()
    {
        var (form, _, _) = await SummaryOfTwoAsync("Shahin", "Taraneh", 2);
        var disk = await Ok(new GetTaxDiskQuery { SummaryFormCode = form });
        // Each receipt's sum is base plus housing: 11,000,000 and 21,000,000.
        Assert.Equal(new[] { 11_000_000L, 21_000_000L }, disk.ReceiptDetails.Result.Select(x => x.SumAmount).OrderBy(x => x));
        Assert.Equal(new[] { "Shahin", "Taraneh" }, disk.Personnels.Result.Select(x => x.FirstName).OrderBy(x => x));
    }

    [Fact]
    public async Task The_bank_disk_pays_the_total_less_its_tax_and_needs_every_account_number()
    {
        var (form, first, second) = await SummaryOfTwoAsync("Vahid", "Zohreh", 2);
        var query = new GetBankDiskQuery { SummaryFormCode = form, BankCode = 4, AccountNumber = "900", Date = "1403/06/31", FieldName = "TotalAmount" };
        // With no account numbers on the people, the bank disk is refused. Here the expected text
        // is in the exception's own Message.
        var error = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(query));
        Assert.Contains("اطلاعات شماره حساب کارمندان کامل نیست", error.Message);

        foreach (var (p, account) in new[] { (first, "111"), (second, "222") })
            await Ok(new UpdatePersonnelCommand { CorrespondentCode = p.Personnel, StartDateLocal = "1403/06/01", MaritalStatus = MaritalStatus.Married, Gender = 1, InsuranceNumber = "I" + p.Personnel, IncludeInTaxDisk = true, AccountNumber = account });
        var disk = await Ok(query);
        // 11,000,000 less 23,000 tax, and 21,000,000 less 953,000 (10% of what passes 10,000,000 after the 7% insurance).
        Assert.Equal(new[] { "N 2 900 31024000", "111 10977000", "222 20047000" }, disk.FormatedList.OrderBy(x => x[0] == 'N' ? "" : x));
    }
    [Fact]
    public async Task The_last_ruling_is_the_newest_before_the_one_given_and_a_ruling_with_a_receipt_is_not_deleted()
    {
        var payroll = await ReceiptPayrollAsync("Yasin");
        var old = await Ok(new GetWageRulingQuery { Code = payroll.Ruling });
        // A second ruling starting in month 7 becomes the person's newest.
        var newer = await Ok(new CreateWageRulingCommand
        {
            PersonnelCode = payroll.Personnel, RulingNumber = "N-" + payroll.Personnel, FromDateLocal = "1403/07/01", ContractCode = old.ContractCode, MaritalStatus = 2,
            EducationTypeCode = old.EducationTypeCode, OrganizationalPositionCode = old.OrganizationalPositionCode ?? 0, InsuranceJobCode = old.InsuranceJobCode, WorkshopCode = payroll.Workshop,
            ServiceLocationCode = payroll.ServiceLocation, EmploymentTypeCode = 1, InsuranceType = 2, ExemptionTypeCode = 1, CategoryCode = 1, ExceptionTypeCode = 1, BaseAmount = 12_000_000m, Summary = "", FieldOfStudy = ""
        });
        Assert.Equal(newer, (await Ok(new GetLastWageRulingQuery { PersonnelCode = payroll.Personnel })).Code);
        // Passing a Code asks for the newest ruling before that one, which is the original ruling
        // with its 10,000,000 base.
        var before = await Ok(new GetLastWageRulingQuery { PersonnelCode = payroll.Personnel, Code = newer });
        Assert.Equal((payroll.Ruling, 10_000_000m), (before.Code, before.BaseAmount));

        await Ok(new CreateWageReceiptCommand { WageRulingCode = payroll.Ruling, WorkshopCode = payroll.Workshop, YearMonth = 140302 });
        // A ruling with a receipt cannot be deleted, while the newer one with none can.
        var error = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new DeleteWageRulingCommand { Code = payroll.Ruling }));
        Assert.Contains("برای این حکم فیش حقوقی صادر شده امکان حذف وجود ندارد", error.ToString());
        await Ok(new DeleteWageRulingCommand { Code = newer });
        Assert.Equal(payroll.Ruling, Assert.Single((await Ok(new GetAllWageRulingQuery { PersonnelCode = payroll.Personnel })).Result).Code);
    }

    [Fact]
    public async Task The_receipt_footer_sums_the_receipts_the_list_would_show()
    {
        var payroll = await ReceiptPayrollAsync("Hoda");
        foreach (var yearMonth in new[] { 140307, 140308 })
            await Ok(new CreateWageReceiptCommand { WageRulingCode = payroll.Ruling, WorkshopCode = payroll.Workshop, YearMonth = yearMonth });

        // ActionFooter pairs a field with an aggregate. Summed over both months, the total is 2 ×
        // 11,000,000 and the base is 2 × 10,000,000.
        var all = await Ok(new GetWageReceiptActionQuery { ActionFooter = "TotalAmount=SUM,BaseAmount=SUM", WorkshopCode = payroll.Workshop });
        Assert.Equal((22_000_000L, 20_000_000L), (all.TotalAmount, all.BaseAmount));
        // Year and Month narrow the footer to the rows the list would show, so MAX covers month
        // 8's single receipt.
        var month = await Ok(new GetWageReceiptActionQuery { ActionFooter = "TotalAmount=MAX", WorkshopCode = payroll.Workshop, Year = 1403, Month = 8 });
        Assert.Equal(11_000_000L, month.TotalAmount);
    }

    [Fact]
    public async Task A_performance_sheet_is_read_by_equivalent_code_and_the_factors_columns()
    {
        var payroll = await PayrollAsync("Sina", 7_000_000m);
        var overtime = await FactorAsync("Overtime hours", "ExtWorkCount", WageFactorType.Performance);
        var mission = await FactorAsync("Mission days", "MissionDays", WageFactorType.Performance);
        // The import matches rows by equivalent code, so the person is given one equal to their
        // code.
        await Ok(new UpdatePersonnelCommand { CorrespondentCode = payroll.Personnel, StartDateLocal = "1403/01/01", MaritalStatus = MaritalStatus.Married, Gender = 2, EquivalentCode = payroll.Personnel.ToString() });

        // The sheet the sample builds: the equivalent code, the name, and a column a factor's unit; a code no one has is passed over.
        using var workbook = new XLWorkbook();
        var sheet = workbook.AddWorksheet("Performance");
        // A factor's column header is its name followed by a unit word; the test expects the unit
        // to decide whether the value is read as hours or days.
        string[][] rows = [["کد معادل", "نام", "Overtime hours ساعت", "Mission days روز"], [payroll.Personnel.ToString(), "Sina Payroll", "12", ""], ["99999999", "Nobody", "3", "4"]];
        for (var r = 0; r < rows.Length; r++)
            for (var c = 0; c < rows[r].Length; c++)
                sheet.Cell(r + 1, c + 1).Value = rows[r][c];
        using var file = new MemoryStream();
        workbook.SaveAs(file);

        // The row with an equivalent code no one has is passed over, so only Sina's rows come
        // back.
        var read = (await Ok(new ImportExcelPersonnelPerformanceQuery { File = file.ToArray() })).Result.OrderBy(x => x.Type).ToList();
        Assert.All(read, x => Assert.Equal((payroll.Personnel, "Sina Payroll"), (x.PersonnelCode, x.PersonnelName)));
        // Overtime reads 12 as hours. The empty mission cell reads as zero days with no hours.
        Assert.Equal(new[] { (overtime, (short?)12, (short?)null), (mission, null, 0) }, read.Select(x => (x.Type, x.Hour, x.Day)));
    }

    [Fact]
    public async Task The_performance_sample_lists_the_months_people_under_the_chosen_factors_columns()
    {
        var payroll = await PayrollAsync("Taha", 7_000_000m);
        var mission = await FactorAsync("Mission days", "MissionDays", WageFactorType.Performance);
        await Ok(new UpdatePersonnelCommand { CorrespondentCode = payroll.Personnel, StartDateLocal = "1403/01/01", MaritalStatus = MaritalStatus.Married, Gender = 2, EquivalentCode = payroll.Personnel.ToString() });
        // The sample sheet is written under the web root, and SheetAsync opens it from the
        // returned link.
        using var workbook = await SheetAsync(new SampleExcelPersonnelPerformanceQuery { WorkshopCode = payroll.Workshop, YearMonth = 140303, WageFactors = [mission] });
        var sheet = workbook.Worksheets.First();
        // Row 1 has the equivalent code, the name, and one column for each chosen factor.
        Assert.Equal(new[] { "کد معادل", "نام", "Mission days روز" }, sheet.Row(1).CellsUsed().Select(x => x.GetString()));
        Assert.Equal(new[] { payroll.Personnel.ToString(), "Taha Payroll", "" }, Enumerable.Range(1, 3).Select(c => sheet.Cell(2, c).GetString()));
        // Row 3 is empty, so the workshop's month has only this one person.
        Assert.True(sheet.Cell(3, 1).IsEmpty());
    }

    /// <summary>
    /// The accounts a summary form's document posts to, made through the Accounting commands, and the factors that post
    /// there: base and housing debited to wages (8101), the total credited to wages payable (4101), the employer's
    /// insurance debited to its expense (8102) and credited to the workshop's insurance account (4102), the tax the
    /// system calculated credited to the workshop's tax account (4103) whatever the factor's own account.
    /// </summary>
    private async Task PostingAccountsAsync(Payroll payroll)
    {
        // Makes each subsidiary with its group and ledger, skipping any an earlier test already
        // made.
        foreach (var (code, name) in new[] { (8101L, "Wages"), (8102L, "Employer insurance"), (4101L, "Wages payable"), (4102L, "Insurance payable"), (4103L, "Tax payable") })
            await SubsidiaryAsync(code, name);
        foreach (var (name, latinName, type, account) in new (string, string, WageFactorType, long?)[] { ("BaseAmount", "BaseAmount", WageFactorType.Ruling, 8101), ("HousingAmount", "HousingAmount", WageFactorType.Ruling, 8101),
                     ("Total", "TotalAmount", WageFactorType.Computational, 4101), ("Employer insurance", "InsureAmountWork", WageFactorType.Computational, 8102), ("Calculated tax", "CalculatedTaxAmount", WageFactorType.Computational, null) })
        {
            var code = await FactorAsync(name, latinName, type, isAmount: true);
            // CalculatedTaxAmount is left without an account, because its tax posts to the
            // workshop's tax account (4103) instead.
            await Ok(new UpdateWageFactorCommand { Code = code, Name = name, Priority = code, HasInsurance = type == WageFactorType.Ruling, IsActive = true, SubsidiaryAccountCode = account });
        }
        var workshop = await Ok(new GetWorkshopQuery { Code = payroll.Workshop });
        // The update repeats the workshop's name and manager along with the two accounts, since it
        // replaces the row.
        await Ok(new UpdateWorkshopCommand { Code = workshop.Code, Name = workshop.Name, CorrespondentCode = workshop.CorrespondentCode, InsuranceSubsidiaryAccountCode = 4102, TaxSubsidiaryAccountCode = 4103 });
    }

    [Fact]
    public async Task A_summary_forms_accounting_document_posts_each_receipt_and_is_taken_back()
    {
        var (form, first, _) = await SummaryOfTwoAsync("Kaveh", "Laleh", 2);
        await PostingAccountsAsync(first);
        // Answers the accounting document's number and stores it on the form.
        var number = await Ok(new CreateSummaryFormAccDocumentCommand { Code = form });

        Assert.Equal(number, (await Ok(new GetSummaryFormQuery { Code = form })).SummaryForm.AccDocumentNumber);
        var document = await Ok(new GetDocumentQuery { Number = number, FiscalYear = 1403 });
        // Base 10,000,000 and 20,000,000 and housing 1,000,000 each; the employer's 20% of 11,000,000 and 21,000,000;
        // the tax of 23,000 and 953,000, taken from what the total owes the people.
        Assert.Equal(("1403/06/31", 14), (document.DateLocal, document.Items!.Count()));
        // Per account, the sums balance at 39,376,000 on each side. Tax of 23,000 + 953,000 =
        // 976,000 is debited to wages payable and credited to 4103. Employer insurance is 20% of
        // 32,000,000, which is 6,400,000. The document has 14 lines, 7 per person.
        Assert.Equal(new[] { (4101L, 976_000m, 32_000_000m), (4102L, 0m, 6_400_000m), (4103L, 0m, 976_000m), (8101L, 32_000_000m, 0m), (8102L, 6_400_000m, 0m) },
            document.Items!.GroupBy(x => x.SubsidiaryAccountCode!.Value).Select(g => (g.Key, g.Sum(x => x.Debit), g.Sum(x => x.Credit))).OrderBy(x => x.Key));
        // Without aggregation each line names its person; Kaveh's total of 11,000,000 is credited
        // on its own line.
        Assert.Contains(document.Items!, x => x.Summary.Contains("Kaveh Payroll") && x.Credit == 11_000_000m);
        // A form whose document exists cannot be deleted.
        var kept = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new DeleteSummaryFormCommand { Code = form }));
        Assert.Contains("برای این صورتخلاصه سند حسابداری صادر شده. امکان حذف وجود ندارد", kept.ToString());

        await Ok(new DeleteSummaryFormAccDocumentCommand { Code = form });
        Assert.Null((await Ok(new GetSummaryFormQuery { Code = form })).SummaryForm.AccDocumentNumber);
        // Deleting the document clears the form's number and removes the TblSanad row for fiscal
        // year 1403.
        Assert.Empty(await _program.QueryAsync<long>("SELECT Code FROM TblSanad WHERE Code = @Number AND SalMali = 1403", new { Number = number }));
        // A second delete finds no document and is refused with its expected message.
        var error = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new DeleteSummaryFormAccDocumentCommand { Code = form }));
        Assert.Contains("برای این صورتخلاصه سند حسابداری صادر نشده", error.ToString());
    }

    [Fact]
    public async Task An_aggregate_document_merges_the_peoples_lines_and_a_factor_without_an_account_is_refused()
    {
        var (form, first, _) = await SummaryOfTwoAsync("Mahan", "Nazanin", 2);
        await PostingAccountsAsync(first);
        var number = await Ok(new CreateSummaryFormAccDocumentCommand { Code = form, IsAggregate = true });
        var items = (await Ok(new GetDocumentQuery { Number = number, FiscalYear = 1403 })).Items!.ToList();
        // An aggregate document names no person; every summary ends with the expected suffix
        // instead.
        Assert.All(items, x => Assert.EndsWith("2 مورد", x.Summary));
        Assert.DoesNotContain(items, x => x.Summary.Contains("Mahan"));
        // One line a factor and account: base and housing stay apart on the wages account.
        Assert.Equal(new[] { (4101L, 0m, 32_000_000m), (4101L, 976_000m, 0m), (4102L, 0m, 6_400_000m), (4103L, 0m, 976_000m), (8101L, 2_000_000m, 0m), (8101L, 30_000_000m, 0m), (8102L, 6_400_000m, 0m) },
            items.Select(x => (x.SubsidiaryAccountCode!.Value, x.Debit, x.Credit)).Order());
        // The document is taken back so that the form can be posted again below.
        await Ok(new DeleteSummaryFormAccDocumentCommand { Code = form });

        var housing = await FactorAsync("HousingAmount", "HousingAmount", WageFactorType.Ruling, isAmount: true);
        // This update sends no SubsidiaryAccountCode, so housing loses its account and posting is
        // refused with a message naming HousingAmount.
        await Ok(new UpdateWageFactorCommand { Code = housing, Name = "HousingAmount", Priority = housing, HasInsurance = true, IsActive = true });
        var error = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new CreateSummaryFormAccDocumentCommand { Code = form }));
        Assert.Contains("حساب معین مرتبط با عامل حقوقی HousingAmount نامعتبر است", error.ToString());
    }
}
