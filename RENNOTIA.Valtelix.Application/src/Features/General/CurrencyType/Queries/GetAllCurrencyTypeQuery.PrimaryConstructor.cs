/*
 * Returns one page of currency types. The handler passes the filter, sort and page number
 * inherited from FilterModel to the repository and wraps the resulting set in a response.
 */
using System.Collections.Concurrent;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

public sealed class GetAllCurrencyTypeQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<CurrencyTypeDto>>>
{
}

internal sealed class GetAllCurrencyTypeQueryHandler
    (IUnitOfWorkContext unitOfWorkContext) :
    IRequestHandler<GetAllCurrencyTypeQuery, 
        BaseCommandResponse<ResultSet<CurrencyTypeDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<CurrencyTypeDto>>> Handle(GetAllCurrencyTypeQuery request,
        CancellationToken cancellationToken)
    {
        // Unlike the currency rate list, no rounding or date conversion happens here, and rows are
        // returned exactly as the repository builds them.
        var resultSet = await unitOfWorkContext.GetUnitOfWork()
            .CurrencyTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<CurrencyTypeDto>>
        {
            Data = resultSet
        };
    }
}
