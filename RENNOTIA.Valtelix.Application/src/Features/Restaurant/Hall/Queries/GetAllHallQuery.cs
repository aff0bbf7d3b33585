/*
 * Lists hall headers through MediatR. The query carries three optional filters. Its handler takes
 * a unit of work from the context, passes those filters unchanged to the hall repository and wraps
 * the returned result set in a response with no message.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;

public class GetAllHallQuery : IRequest<BaseCommandResponse<ResultSet<HallHeaderDto>>>
{
    public bool? IsActive { get; set; }
    public short? Code { get; set; }
    public long? UserCode { get; set; }
}

internal sealed class GetAllHallQueryHandler : IRequestHandler<GetAllHallQuery, BaseCommandResponse<ResultSet<HallHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllHallQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<HallHeaderDto>>> Handle(GetAllHallQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // All three filters go through as nullable values. The handler sets no defaults, so how a
        // null filter is read is left to the repository.
        var result = await unitOfWork.HallRepository.GetAllAsync(request.IsActive, request.Code, request.UserCode);

        return new BaseCommandResponse<ResultSet<HallHeaderDto>>()
        {
            Data = result
        };
    }
}
