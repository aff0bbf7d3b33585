using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Queries;

/// <summary>
/// Looks up a single workshop by its code.
/// </summary>
public class GetWorkshopQuery : IRequest<BaseCommandResponse<WorkshopDto>>
{
    public long Code { get; set; }
}

internal sealed class GetWorkshopQueryHandler : IRequestHandler<GetWorkshopQuery, BaseCommandResponse<WorkshopDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetWorkshopQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<WorkshopDto>> Handle(GetWorkshopQuery request,
        CancellationToken cancellationToken)
    {
        // Data carries whatever GetAsync returns for the code; no existence check or not-found
        // message is added here.
        var result = await _unitOfWorkContext.GetUnitOfWork().WorkshopRepository.GetAsync(request.Code);

        return new BaseCommandResponse<WorkshopDto> { Data = result };
    }
}
