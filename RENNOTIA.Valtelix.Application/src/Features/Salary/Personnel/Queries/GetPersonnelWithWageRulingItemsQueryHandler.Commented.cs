/*
 * Lists personnel for a paged selection. It forwards the query's filters, search text, selected
 * code and page number to PersonnelRepository.GetItemsWithWageRulingAsync and wraps the result set
 * in a response without a message.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

internal sealed class GetPersonnelWithWageRulingItemsQueryHandler : IRequestHandler<GetPersonnelWithWageRulingItemsQuery, BaseCommandResponse<ResultSet<PersonnelItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetPersonnelWithWageRulingItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) =>
        _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<PersonnelItemDto>>> Handle(GetPersonnelWithWageRulingItemsQuery request, CancellationToken cancellationToken)
    {
        // Arguments are positional: YearMonth, then a fixed null, then the workshop, service
        // location and treaty row codes, Search, SelectedCode, and last PageNo after ToInt(1).
        // Reordering them would send filters into the wrong parameters.
        var list = await _unitOfWorkContext.GetUnitOfWork().PersonnelRepository.GetItemsWithWageRulingAsync(request.YearMonth,null,
                                                                                            request.WorkshopCode,request.ServiceLocationCode,
                                                                                            request.TreatyRowCode, request.Search, request.SelectedCode, request.PageNo.ToInt(1));
        return new BaseCommandResponse<ResultSet<PersonnelItemDto>> { Data = list };
    }
}
