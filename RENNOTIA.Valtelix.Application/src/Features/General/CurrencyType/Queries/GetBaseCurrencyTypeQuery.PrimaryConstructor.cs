/*
 * Fetches the currency type that the repository reports as base and returns it in a response. The
 * optional DatabaseName on the request is passed straight to GetBaseAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

public class GetBaseCurrencyTypeQuery :
    IRequest<BaseCommandResponse<CurrencyTypeDto>>
{
    /// <summary>
    /// May be null. The update validator calls GetBaseAsync with no argument at all.
    /// </summary>
    public string? DatabaseName { get; set; }
}

internal sealed class GetBaseCurrencyTypeQueryHandler
    (IUnitOfWorkContext unitOfWorkContext) :
    IRequestHandler<GetBaseCurrencyTypeQuery,
        BaseCommandResponse<CurrencyTypeDto>>
{
    public async Task<BaseCommandResponse<CurrencyTypeDto>> Handle(GetBaseCurrencyTypeQuery request, CancellationToken cancellationToken)
    {
        var baseCurrencyType =await unitOfWorkContext.GetUnitOfWork()
            .CurrencyTypeRepository.GetBaseAsync(request.DatabaseName);

        return new BaseCommandResponse<CurrencyTypeDto>
        {
            Data = baseCurrencyType
        };
    }
}
