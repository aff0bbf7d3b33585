/*
 * Supplies a paged list of terminal code/name items for a selection list through
 * PosRepository.GetItemsAsync, with the search text, selected code and page number taken from
 * PagingComboItemParamDto.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Queries;

/// <summary>
/// Declares no members of its own; every parameter comes from PagingComboItemParamDto.
/// </summary>
public class GetPosItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>;

internal sealed class GetPosItemsQueryHandler : IRequestHandler<GetPosItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetPosItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetPosItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The repository result set is returned as is, with no message and no error flag set here.
        var list = await unitOfWork.PosRepository.GetItemsAsync(request.Search, request.SelectedCode,
            request.PageNo);
        
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = list
        };
    }
}
