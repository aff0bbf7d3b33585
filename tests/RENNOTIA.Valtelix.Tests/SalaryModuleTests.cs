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
using RENNOTIA.Valtelix.Application.Responses;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The payroll module on the stand-in: it has no routes, so its requests go through the started
/// program's IMediator in a signed-in scope.
/// </summary>
public class SalaryModuleTests : IClassFixture<StandInProgram>
{
    private readonly StandInProgram _program;

    public SalaryModuleTests(StandInProgram program) => _program = program;

    private async Task<T> Ok<T>(MediatR.IRequest<BaseCommandResponse<T>> request)
    {
        var response = await _program.SendAsync(request);
        Assert.False(response.Error, request.GetType().Name + ": " + response.Message);
        return response.Data;
    }

    private async Task SignInAsync() => (await SignedIn.CreateClientAsync(_program)).Dispose();

    [Fact]
    public async Task Contract_types_are_made_read_updated_and_a_nameless_one_is_refused()
    {
        await SignInAsync();
        var hourly = await Ok(new CreateContractTypeCommand { Name = "Hourly", IsHour = true, TaxEquivalentCode = 3 });
        var full = await Ok(new CreateContractTypeCommand { Name = "Full time", TaxEquivalentCode = 1 });
        Assert.NotEqual(hourly, full);

        var one = await Ok(new GetContractTypeQuery { Code = (int)hourly });
        Assert.True(one.IsHour);
        await Ok(new UpdateContractTypeCommand { Code = (int)full, Name = "Full time staff", TaxEquivalentCode = 1 });
        var list = await Ok(new GetAllContractTypeQuery());
        Assert.Contains(list.Result, x => x.Name == "Full time staff");
        Assert.Equal(2, (await Ok(new GetContractTypeItemsQuery { Search = "" })).Result.Count());

        var error = await Assert.ThrowsAnyAsync<Exception>(() => _program.SendAsync(new CreateContractTypeCommand { Name = "" }));
        Assert.Contains("نام نوع قرارداد وارد نشده است", error.ToString());
    }

    [Fact]
    public async Task Education_types_insurance_jobs_positions_and_loan_types_are_made_and_listed()
    {
        await SignInAsync();
        var diploma = await Ok(new CreateEducationTypeCommand { Name = "Diploma", TaxEquivalentCode = 2 });
        await Ok(new CreateEducationTypeCommand { Name = "Bachelor", TaxEquivalentCode = 4 });
        Assert.Equal("دیپلم", (await Ok(new GetEducationTypeQuery { Code = (short)diploma })).TaxEquivalentName);

        var welder = await Ok(new CreateInsuranceJobCommand { Name = "Welder", InsuranceCode = "7212" });
        await Ok(new CreateInsuranceJobCommand { Name = "Clerk", InsuranceCode = "4110" });
        Assert.Equal("7212", (await Ok(new GetInsuranceJobQuery { Code = (int)welder })).InsuranceCode);
        Assert.Equal(2, (await Ok(new GetAllInsuranceJobQuery())).Result.Count());

        await Ok(new CreateOrganizationalPositionCommand { Name = "Manager" });
        await Ok(new CreateOrganizationalPositionCommand { Name = "Operator" });
        Assert.Equal(2, (await Ok(new GetAllOrganizationalPositionQuery())).Result.Count());

        var housing = await Ok(new CreateLoanTypeCommand { Name = "Housing" });
        await Ok(new CreateLoanTypeCommand { Name = "Emergency" });
        Assert.Equal("Housing", (await Ok(new GetLoanTypeQuery { Code = (int)housing })).Name);
        Assert.Equal(3, await Ok(new GetLoanTypeMaxCodeQuery()));
    }

    [Fact]
    public async Task Workshops_service_locations_and_treaty_rows_are_made_and_listed()
    {
        await SignInAsync();
        var north = await Ok(new CreateWorkshopCommand { Name = "North plant", Address = "Road 1", Tel = "021", InsuranceBranchCode = "12" });
        await Ok(new CreateWorkshopCommand { Name = "South plant", Address = "Road 2" });
        Assert.Equal("Road 1", (await Ok(new GetWorkshopQuery { Code = north })).Address);
        Assert.Equal(2, (await Ok(new GetAllWorkshopQuery())).Result.Count());

        var office = await Ok(new CreateServiceLocationCommand { Name = "Head office", State = 1 });
        await Ok(new CreateServiceLocationCommand { Name = "Free zone", State = 3 });
        Assert.Equal("Head office", (await Ok(new GetServiceLocationQuery { Code = (int)office })).Name);
        Assert.Equal(2, (await Ok(new GetAllServiceLocationQuery())).Result.Count());

        await Ok(new CreateTreatyRowCommand { Code = 1, Name = "Row one" });
        await Ok(new CreateTreatyRowCommand { Code = 2, Name = "Row two" });
        Assert.Equal("Row two", (await Ok(new GetTreatyRowQuery { Code = 2 })).Name);
        Assert.Equal(2, (await Ok(new GetTreatyRowItemsQuery())).Result.Count());
    }
}
