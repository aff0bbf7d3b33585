using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Dashboard;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Dashboard;

internal sealed partial class GetMelroriaDashboardQueryHandler : IRequestHandler<GetMelroriaDashboardQuery, BaseCommandResponse<MelroriaDashboardDto>>
{

    public GetMelroriaDashboardQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
}
