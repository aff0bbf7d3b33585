/*
 * Reads one currency type by its Code and wraps it in a response, with nothing added between the
 * repository call and the result.
 */
using System.Collections.Concurrent;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

public sealed class GetCurrencyTypeQuery :
    IRequest<BaseCommandResponse<CurrencyTypeDto>>
{
    public long Code { get; set; }
}

internal sealed class GetCurrencyTypeQueryHandler
    (IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetCurrencyTypeQuery, BaseCommandResponse<CurrencyTypeDto>>
{
    public async Task<BaseCommandResponse<CurrencyTypeDto>> Handle(
        GetCurrencyTypeQuery request,
        CancellationToken cancellationToken)
    {
        // Neither Code nor the returned value is checked, so a zero code or a missing row reaches
        // the response exactly as the repository gives it.
        var currencyType = await unitOfWorkContext.GetUnitOfWork()
            .CurrencyTypeRepository.GetAsync(request.Code);

        return new BaseCommandResponse<CurrencyTypeDto>
        {
            Data = currencyType
        };
    }
}
