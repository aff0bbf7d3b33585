/*
 * Returns a page of fiscal years, optionally from a named database, and fills in local-form dates
 * for each row.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;

public class GetAllFiscalYearQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<FiscalYearDto>>>
{
    /// <summary>
    /// Passed to the repository as the last argument. A null value is forwarded as is.
    /// </summary>
    public string? DatabaseName { get; set; }
}
internal sealed class GetAllFiscalYearQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllFiscalYearQuery, BaseCommandResponse<ResultSet<FiscalYearDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<FiscalYearDto>>> Handle(GetAllFiscalYearQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Only a null Sort falls back to "Code". An empty string is kept.
        request.Sort ??= "Code";
        var data = await unitOfWork.FiscalYearRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo, request.DatabaseName);
        // Converts each row's FromDate and ToDate with GetSystemDate into the Local fields, which
        // the repository does not fill.
        foreach (var item in data.Result)
        {
            item.FromDateLocal = item.FromDate.GetSystemDate();
            item.ToDateLocal = item.ToDate.GetSystemDate();
        };
        return new BaseCommandResponse<ResultSet<FiscalYearDto>>() { Data = data };
    }
}
