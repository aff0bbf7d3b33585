/*
 * Defines a MediatR request that names one factor by serial and fiscal year and expects a factor
 * header DTO as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;

public class GetFactorHeaderQuery : IRequest<BaseCommandResponse<FactorHeaderDto>>
{
    public long Serial { get; set; }
    public short FiscalYear { get; set; }
}
