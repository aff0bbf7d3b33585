/*
 * Returns one page of currency types as DTOs. The query takes its filter, sort and page fields
 * from FilterModel, and the handler passes them to the currency type repository and wraps the
 * resulting set as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

public sealed class GetListCurrencyTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DTOs.General.CurrencyType.CurrencyTypeDto>>>
{
}

/// <summary>
/// Being internal, the handler is reachable only from inside this assembly or through MediatR
/// dispatch on its IRequestHandler interface, so callers send the public query type instead.
/// </summary>
internal sealed class GetListCurrencyTypeQueryHandler
    : IRequestHandler<GetListCurrencyTypeQuery, BaseCommandResponse<ResultSet<DTOs.General.CurrencyType.CurrencyTypeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetListCurrencyTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// The paged currency list: Filter, Sort and PageNo go unchanged to the repository.
    /// </summary>
    public async Task<BaseCommandResponse<ResultSet<DTOs.General.CurrencyType.CurrencyTypeDto>>> Handle(GetListCurrencyTypeQuery request,
        CancellationToken cancellationToken)
    {
        var currencyTypeList = await _unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository
            .GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<DTOs.General.CurrencyType.CurrencyTypeDto>>()
        {
            Data = currencyTypeList,
        };
    }
}
