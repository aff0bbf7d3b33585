/*
 * Asks for one insurance job, identified by its integer Code, and expects its DTO wrapped in a
 * response.
 */
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Queries;

public class GetInsuranceJobQuery : IRequest<BaseCommandResponse<InsuranceJobDto>>
{
    public int Code { get; set; }
}
