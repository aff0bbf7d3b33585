/*
 * Lists halls as header rows. The query carries three optional filters, and its handler passes
 * them unchanged to the hall repository's GetAllAsync. The returned result set is wrapped in a
 * BaseCommandResponse with only Data set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries;

public class GetAllHallQuery : IRequest<BaseCommandResponse<ResultSet<HallHeaderDto>>>
{
    /// <summary>
    /// Each filter is nullable, and the handler forwards a null as it is, so the repository decides
    /// how an absent filter is treated.
    /// </summary>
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

        var result = await _unitOfWorkContext.GetUnitOfWork().HallRepository.GetAllAsync(request.IsActive, request.Code, request.UserCode);

        return new BaseCommandResponse<ResultSet<HallHeaderDto>>() { Data = result };
    }
}
