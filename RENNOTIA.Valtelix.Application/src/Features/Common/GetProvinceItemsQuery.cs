/*
 * Lists provinces as ProvinceDto rows: the query inherits Search and SelectedCode from
 * ComboItemParamDto, and the handler sends both to the extended repository and returns its result
 * set.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetProvinceItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ProvinceDto>>>
{
}

internal sealed class GetProvinceItemsQueryHandler : IRequestHandler<GetProvinceItemsQuery, BaseCommandResponse<ResultSet<ProvinceDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetProvinceItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ProvinceDto>>> Handle(GetProvinceItemsQuery request, CancellationToken cancellationToken)
    {
        // A unit of work is taken from the context per request; only Data is set on the response,
        // so Error and Message stay at their defaults.
        var result = await _unitOfWorkContext.GetUnitOfWork().ExtendedRepository.GetProvinceItemsAsync(request.Search, request.SelectedCode);
        return new() { Data = result };
    }
}
