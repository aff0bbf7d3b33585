/*
 * Returns fiscal years as FiscalYearItemDto items. The handler forwards Search, SelectedCode and
 * Sort from the inherited parameters to the repository and wraps the result. Unlike the other
 * fiscal year queries, it applies no date conversion.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries
{
    /// <summary>
    /// Adds nothing of its own; every input comes from PagingComboItemParamDto.
    /// </summary>
    public class GetFiscalYearItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<FiscalYearItemDto>>>
    {
    }

    internal sealed class GetFiscalYearItemsQueryHandler
        : IRequestHandler<GetFiscalYearItemsQuery, BaseCommandResponse<ResultSet<FiscalYearItemDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetFiscalYearItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<FiscalYearItemDto>>> Handle(GetFiscalYearItemsQuery request,
            CancellationToken cancellationToken)
        {
            var fiscalYears = await _unitOfWorkContext.GetUnitOfWork().FiscalYearRepository.GetItemsAsync(request.Search, request.SelectedCode, request.Sort);

            return new BaseCommandResponse<ResultSet<FiscalYearItemDto>>
            {
                Data = fiscalYears
            };
        }
    }
}
