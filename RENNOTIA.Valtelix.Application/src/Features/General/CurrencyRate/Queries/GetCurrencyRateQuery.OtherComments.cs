/*
 * Request for a single currency rate identified by Code, answered with a response carrying one
 * currency rate record.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;

public class GetCurrencyRateQuery : IRequest<BaseCommandResponse<CurrencyRateDto>>
{
    public long Code { get; set; }
}
