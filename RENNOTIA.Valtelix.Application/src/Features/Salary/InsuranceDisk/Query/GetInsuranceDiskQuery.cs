/*
 * MediatR request for the full InsuranceDiskDto of one summary form; the key-value handler sends
 * it and reshapes its result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceDisk.Query;

public class GetInsuranceDiskQuery : IRequest<BaseCommandResponse<DTOs.Salary.InsuranceDisk.InsuranceDiskDto>>
{
    public long SummaryFormCode { get; set; }
}
