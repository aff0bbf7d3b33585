/*
 * Looks up a single terminal. The handler takes a unit of work from the shared context, asks the
 * terminal repository for the row matching the query's code, and wraps that result in a response
 * with no message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Pos;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Queries;

/// <summary>
/// Fetches one terminal by code.
/// </summary>
public class GetPosQuery : IRequest<BaseCommandResponse<PosDto>>
{
    /// <summary>
    /// The terminal key, of the same long type that the create command returns as Data.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class GetPosQueryHandler : IRequestHandler<GetPosQuery, BaseCommandResponse<PosDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetPosQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    
    public async Task<BaseCommandResponse<PosDto>> Handle(GetPosQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // A missing code yields null Data, not an error flag.
        var pos = await unitOfWork.PosRepository.GetAsync(request.Code);
        
        return new BaseCommandResponse<PosDto>
        {
            Data = pos
        };
    }
}
