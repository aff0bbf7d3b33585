/*
 * Returns a page of tax rate headers. The query inherits filter, sort and page number from
 * FilterModel, and the handler forwards them to the tax rate repository and wraps the result set.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Queries;

public class GetAllTaxRateQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<TaxRateHeaderDto>>>
{
}
internal sealed class GetAllTaxRateQueryHandler(IUnitOfWorkContext unitOfWorkContext) :
    IRequestHandler<GetAllTaxRateQuery, BaseCommandResponse<ResultSet<TaxRateHeaderDto>>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<TaxRateHeaderDto>>> Handle(GetAllTaxRateQuery request,
        CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Unlike the summary form list, no fiscal period from the login info is passed, so the
        // listing is limited only by filter, sort and page.
        ResultSet<TaxRateHeaderDto> taxRates = await unitOfWork.TaxRateRepository.GetAllAsync(
            request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<TaxRateHeaderDto>>
        {
            Data = taxRates
        };
    }
}
