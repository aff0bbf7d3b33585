/*
 * Loads a single courier by its short code from the courier repository and returns it as Data of a
 * BaseCommandResponse, with no not-found check of its own.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;

public class GetCourierQuery : IRequest<BaseCommandResponse<CourierDto>>
{
    /// <summary>
    /// The courier code here is a short, while the correspondent codes used by the other courier
    /// queries are long.
    /// </summary>
    public short Code { get; set; }
}

internal sealed class GetCourierQueryHandler : IRequestHandler<GetCourierQuery, BaseCommandResponse<CourierDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetCourierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CourierDto>> Handle(GetCourierQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.CourierRepository.GetAsync(request.Code);

        return new BaseCommandResponse<CourierDto>() { Data = result };
    }
}
