/*
 * Returns one page of modifier headers for list screens. The query carries the filter, sort and
 * page number inherited from FilterModel, and the handler forwards them to the modifier repository
 * of the current unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Handlers.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries;

public class GetAllModifierQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ModifierHeaderDto>>>;

internal sealed class
    GetAllModifierQueryHandler : IRequestHandler<GetAllModifierQuery, BaseCommandResponse<ResultSet<ModifierHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllModifierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<ResultSet<ModifierHeaderDto>>> Handle(GetAllModifierQuery request,
        CancellationToken cancellationToken)
    {
        // Paging, filtering and sorting happen inside the repository; the ResultSet is returned as
        // Data with no message set.
        var data =
            await _unitOfWorkContext.GetUnitOfWork().ModifierRepository.GetAllAsync(request.Filter, request.Sort,
                request.PageNo);

        return new BaseCommandResponse<ResultSet<ModifierHeaderDto>>
        {
            Data = data
        };
    }
}
