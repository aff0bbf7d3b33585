/*
 * Declares the MediatR request for creating a currency rate. It carries every field of
 * CurrencyRateParamDto unchanged and expects a response holding a long.
 */
using System.Collections.Concurrent;
using MediatR;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Commands;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyRate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyRate.Commands;

public class CreateCurrencyRateCommand : CurrencyRateParamDto, IRequest<BaseCommandResponse<long>>
{
}
