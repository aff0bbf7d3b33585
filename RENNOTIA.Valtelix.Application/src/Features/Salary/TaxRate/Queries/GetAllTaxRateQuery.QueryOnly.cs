/*
 * MediatR request carrying the filter fields inherited from FilterModel; its response wraps a
 * result set of tax-rate header DTOs.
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
}
