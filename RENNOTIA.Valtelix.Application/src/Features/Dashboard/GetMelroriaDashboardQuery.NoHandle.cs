/*
 * Declares a dashboard request with no parameters whose response wraps a MelroriaDashboardDto,
 * plus a partial handler class that keeps the unit-of-work context injected through its
 * constructor.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Dashboard;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Dashboard;

public class GetMelroriaDashboardQuery : IRequest<BaseCommandResponse<MelroriaDashboardDto>>
{
}

internal sealed partial class GetMelroriaDashboardQueryHandler : IRequestHandler<GetMelroriaDashboardQuery, BaseCommandResponse<MelroriaDashboardDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMelroriaDashboardQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
}
