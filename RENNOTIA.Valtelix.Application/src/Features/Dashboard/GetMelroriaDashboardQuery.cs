/*
 * Handles the parameterless dashboard request by loading every sale row from the dashboard
 * repository and placing it as SaleInfo inside a new dashboard DTO.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Dashboard;
#region Query

/// <summary>
/// Carries no fields, so every request leads to the same repository call.
/// </summary>
public class GetMelroriaDashboardQuery : IRequest<BaseCommandResponse<DTOs.Dashboard.MelroriaDashboardDto>>
{
}

#endregion

#region Handler

internal sealed partial class GetMelroriaDashboardQueryHandler : IRequestHandler<GetMelroriaDashboardQuery, BaseCommandResponse<DTOs.Dashboard.MelroriaDashboardDto>>
{
    /// <summary>
    /// Only the context is stored; the unit of work is fetched from it on each Handle call.
    /// </summary>
    private readonly Contracts.IRepositories.IUnitOfWorkContext _unitOfWorkContext;
    public GetMelroriaDashboardQueryHandler(Contracts.IRepositories.IUnitOfWorkContext unitOfWorkContext)
        => _unitOfWorkContext = unitOfWorkContext;

    /// <summary>
    /// The shop-mode dashboard shows every sale row: no filter, sort or page is passed, so the
    /// repository returns them all.
    /// </summary>
    public async Task<BaseCommandResponse<DTOs.Dashboard.MelroriaDashboardDto>> Handle(GetMelroriaDashboardQuery request, CancellationToken cancellationToken)
    {
        // Awaited before the response is built, so a repository failure surfaces as an exception
        // rather than as an error response.
        var saleInfo = await _unitOfWorkContext.GetUnitOfWork().DashboardRepository.GetAllAsync();

        return new BaseCommandResponse<DTOs.Dashboard.MelroriaDashboardDto>
        {
            Data = new DTOs.Dashboard.MelroriaDashboardDto { SaleInfo = saleInfo }
        };
    }

    #endregion
}
