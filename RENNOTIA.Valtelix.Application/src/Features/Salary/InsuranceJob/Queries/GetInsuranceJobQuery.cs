/*
 * MediatR request for a single InsuranceJobDto looked up by its int Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Queries;

public class GetInsuranceJobQuery : IRequest<BaseCommandResponse<InsuranceJobDto>>
{
    public int Code { get; set; }
}
