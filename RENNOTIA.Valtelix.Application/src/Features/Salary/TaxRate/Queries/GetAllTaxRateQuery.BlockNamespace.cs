/*
 * Returns one page of tax rate headers. The handler passes the filter, sort and page number
 * inherited from FilterModel to the repository and wraps the result set without a message. Unlike
 * the summary form list, it applies no login date range.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Queries
{
    public class GetAllTaxRateQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<TaxRateHeaderDto>>>
    {
    }
    internal sealed class GetAllTaxRateQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllTaxRateQuery, BaseCommandResponse<ResultSet<TaxRateHeaderDto>>>
    {
        public async Task<BaseCommandResponse<ResultSet<TaxRateHeaderDto>>> Handle(GetAllTaxRateQuery request, CancellationToken cancellationToken)
        {
            var queryResult = await unitOfWorkContext.GetUnitOfWork().TaxRateRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<TaxRateHeaderDto>>() { Data = queryResult };
        }
    }
}
