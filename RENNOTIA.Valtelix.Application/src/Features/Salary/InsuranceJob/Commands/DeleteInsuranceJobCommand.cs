/*
 * MediatR request to delete the insurance job with the given Code, answering with a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;

public class DeleteInsuranceJobCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}
