/*
 * Lists settlement types page by page. The query carries FilterModel's Filter, Sort and PageNo
 * straight to the repository's GetAllAsync. The resulting ResultSet is returned as Data with no
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Queries;

/// <summary>
/// The body is empty on purpose: all request fields come from FilterModel, and the interface only
/// fixes the response type.
/// </summary>
public class GetAllSettlementTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SettlementTypeDto>>>
{
}

internal sealed class GetAllSettlementTypeQueryHandler : IRequestHandler<GetAllSettlementTypeQuery, BaseCommandResponse<ResultSet<SettlementTypeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllSettlementTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<SettlementTypeDto>>> Handle(GetAllSettlementTypeQuery request, CancellationToken cancellationToken)
    {
        // No defaulting or checks happen here, so an empty Filter, Sort or PageNo is handled
        // entirely by the repository.
        var result = await _unitOfWorkContext.GetUnitOfWork().SettlementTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<SettlementTypeDto>> { Data = result };
    }
}
