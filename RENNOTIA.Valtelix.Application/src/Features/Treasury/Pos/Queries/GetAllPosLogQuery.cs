/*
 * Returns one page of log rows for a card terminal by handing the terminal code and the filter,
 * sort and page number from FilterModel to PosRepository.GetAllLogAsync, then wrapping its result
 * set unchanged.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Queries;

public class GetAllPosLogQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<PosLogDto>>>
{
    /// <summary>
    /// Code of the terminal whose log rows are listed; it is passed as the first argument to
    /// GetAllLogAsync.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class GetAllPosLogQueryHandler : IRequestHandler<GetAllPosLogQuery, BaseCommandResponse<ResultSet<PosLogDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllPosLogQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    
    public async Task<BaseCommandResponse<ResultSet<PosLogDto>>> Handle(GetAllPosLogQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var posLogs = await unitOfWork.PosRepository.GetAllLogAsync(request.Code, request.Filter, request.Sort, request.PageNo);
        
        return new BaseCommandResponse<ResultSet<PosLogDto>>
        {
            Data = posLogs
        };
    }
}
