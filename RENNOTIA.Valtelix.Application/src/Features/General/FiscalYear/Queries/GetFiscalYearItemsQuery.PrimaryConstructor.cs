/*
 * Returns fiscal years as combo items for a search box.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;
/// <summary>
/// Search, SelectedCode and Sort come from PagingComboItemParamDto.
/// </summary>
public class GetFiscalYearItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<FiscalYearItemDto>>>
{ }
internal sealed class GetFiscalYearItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetFiscalYearItemsQuery, BaseCommandResponse<ResultSet<FiscalYearItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    public async Task<BaseCommandResponse<ResultSet<FiscalYearItemDto>>> Handle(GetFiscalYearItemsQuery request, CancellationToken cancellationToken)
    {
        // Only Search, SelectedCode and Sort are passed on. Any paging fields on the request are
        // not forwarded, and the result goes back unchanged.
        var data = await _unitOfWorkContext.GetUnitOfWork().FiscalYearRepository.GetItemsAsync(request.Search, request.SelectedCode, request.Sort);
        return new BaseCommandResponse<ResultSet<FiscalYearItemDto>>() { Data = data };
    }
}
