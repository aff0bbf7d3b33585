/*
 * Returns every courier through the unit of work's courier repository and wraps the repository's
 * ResultSet as the Data of a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;

public class GetAllCourierQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CourierDto>>>
{
}

internal sealed class GetAllCourierQueryHandler : IRequestHandler<GetAllCourierQuery, BaseCommandResponse<ResultSet<CourierDto>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetAllCourierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CourierDto>>> Handle(GetAllCourierQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The inherited FilterModel values on the request are not read; null, null and -1 are
        // passed instead, so the result does not depend on request content.
        var result = await unitOfWork.CourierRepository.GetAllAsync(null, null,-1);

        return new BaseCommandResponse<ResultSet<CourierDto>>() { Data = result };
    }
}
