/*
 * MediatR request carrying a summary form code, answered with a key-value view of that form's
 * insurance disk.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceDisk.Query;

public class GetInsuranceDiskKeyValueQuery : IRequest<BaseCommandResponse<DTOs.Salary.InsuranceDisk.InsuranceDiskKeyValueDto>>
{
    public long SummaryFormCode { get; set; }
}
