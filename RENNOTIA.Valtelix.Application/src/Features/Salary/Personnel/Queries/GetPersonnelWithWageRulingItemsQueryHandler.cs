/*
 * Resolves the personnel repository, copies the query's filters and paging fields into locals, and
 * asks GetItemsWithWageRulingAsync for one page of personnel items. It returns the result set
 * without a message. The nullable workshop, service location and treaty row codes are passed on
 * exactly as they arrive, so a null filter reaches the repository as null.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

internal sealed class GetPersonnelWithWageRulingItemsQueryHandler : IRequestHandler<GetPersonnelWithWageRulingItemsQuery,
    BaseCommandResponse<ResultSet<PersonnelItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetPersonnelWithWageRulingItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this._unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<PersonnelItemDto>>> Handle(GetPersonnelWithWageRulingItemsQuery request, CancellationToken cancellationToken)
    {
        IPersonnelRepository personnelRepository = _unitOfWorkContext.GetUnitOfWork().PersonnelRepository;
        int yearMonth = request.YearMonth;
        long? workshopCode = request.WorkshopCode;
        long? serviceLocationCode = request.ServiceLocationCode;
        long? treatyRowCode = request.TreatyRowCode;
        string search = request.Search;
        string? selectedCode = request.SelectedCode;
        // PageNo is converted with ToInt(1), giving the int page number that the repository takes.
        int pageNo = request.PageNo.ToInt(1);
        // The second argument is always null here, and YearMonth is passed first even when it is
        // 0.
        ResultSet<PersonnelItemDto> result = await personnelRepository.GetItemsWithWageRulingAsync(yearMonth, null, workshopCode, serviceLocationCode, treatyRowCode, search, selectedCode, pageNo);
        return new BaseCommandResponse<ResultSet<PersonnelItemDto>>()
        {
            Data = result
        };
    }
}
