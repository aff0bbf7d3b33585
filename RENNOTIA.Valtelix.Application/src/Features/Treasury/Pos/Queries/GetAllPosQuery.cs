/*
 * Returns one page of terminals through MediatR. GetAllPosQuery carries the filter, sort and page
 * number it inherits from FilterModel, and its handler takes a unit of work from the shared
 * context and passes those three values to the terminal repository.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Queries;

/// <summary>
/// Paged, filtered list of all terminals; filter, sort and page come from FilterModel.
/// </summary>
public class GetAllPosQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<PosDto>>>
{

}

/// <summary>
/// Returns the repository result set without changes.
/// </summary>
internal sealed class GetAllPosQueryHandler : IRequestHandler<GetAllPosQuery, BaseCommandResponse<ResultSet<PosDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllPosQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    
    public async Task<BaseCommandResponse<ResultSet<PosDto>>> Handle(GetAllPosQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Filtering, sorting and paging all happen in the repository. The handler adds no error
        // flag or message, so an empty page reaches the caller as a normal response.
        var pos = await unitOfWork.PosRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        
        return new BaseCommandResponse<ResultSet<PosDto>>
        {
            Data = pos
        };
    }
}
