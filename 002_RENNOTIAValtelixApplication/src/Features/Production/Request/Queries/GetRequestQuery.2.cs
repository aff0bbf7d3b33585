using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common.Utilities;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Queries;

/// <summary>
/// Reads one production request by its code.
/// </summary>
public class GetRequestQuery : IRequest<BaseCommandResponse<RequestDto>>
{
    public long Code { get; set; }
}

internal sealed class GetRequestQueryHandler : IRequestHandler<GetRequestQuery, BaseCommandResponse<RequestDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetRequestQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<RequestDto>> Handle(GetRequestQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.RequestRepository.GetAsync(request.Code);
        // A missing request returns null data without a message rather than failing.
        if (result != null)
        {
            result.RegDateLocal = result.RegDate.GetSystemDate();
            result.RequiredDateLocal = result.RequiredDate?.GetSystemDate();
            result.TrackingDateLocal = result.TrackingDate?.GetSystemDate();
        }
        return new BaseCommandResponse<RequestDto> { Data = result };
    }
}
