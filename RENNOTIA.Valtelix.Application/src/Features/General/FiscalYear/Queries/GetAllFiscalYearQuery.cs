/*
 * Returns a page of fiscal years with their dates also given in local form. The handler defaults
 * the sort, then queries the repository with filter, sort, page number and database name. It then
 * fills FromDateLocal and ToDateLocal on each returned row from that row's FromDate and ToDate.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries
{
    public class GetAllFiscalYearQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<FiscalYearDto>>>
    {
        public string DatabaseName { get; set; }
    }

    internal sealed class GetAllFiscalYearQueryHandler
        : IRequestHandler<GetAllFiscalYearQuery, BaseCommandResponse<ResultSet<FiscalYearDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllFiscalYearQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<FiscalYearDto>>> Handle(GetAllFiscalYearQuery request,
            CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Only a null Sort becomes "Code"; an empty string is passed on unchanged. The default
            // is written back into the request itself.
            request.Sort = request.Sort ?? "Code";
            var fiscalYears = await unitOfWork.FiscalYearRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo, request.DatabaseName);
            // Conversion touches just the rows held in Result, one row at a time.
            foreach (var item in fiscalYears.Result)
            {
                item.FromDateLocal = item.FromDate.GetSystemDate();
                item.ToDateLocal = item.ToDate.GetSystemDate();
            }

            return new BaseCommandResponse<ResultSet<FiscalYearDto>>
            {
                Data = fiscalYears
            };
        }
    }
}
