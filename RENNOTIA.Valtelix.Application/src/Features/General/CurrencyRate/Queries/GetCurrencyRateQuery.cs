/*
 * Declares the request for one currency rate chosen by its Code, answered with a CurrencyRateDto
 * inside a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Queries;

public class GetCurrencyRateQuery :
    IRequest<BaseCommandResponse<Application.DTOs.General.CurrencyRate.CurrencyRateDto>>
{
    public long Code { get; set; }
}
