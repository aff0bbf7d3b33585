/*
 * Fetches one tax rate table by its int Code and returns the repository's TaxRateDto as Data
 * without a message. No existence check is made here, so for an unknown code the response carries
 * whatever GetAsync returns.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Queries
{
    public class GetTaxRateQuery : IRequest<BaseCommandResponse<TaxRateDto>>
    {
        public int Code { get; set; }
    }
    internal sealed class GetTaxRateQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetTaxRateQuery, BaseCommandResponse<TaxRateDto>>
    {
        public async Task<BaseCommandResponse<TaxRateDto>> Handle(GetTaxRateQuery request, CancellationToken cancellationToken)
        {
            var taxRateDto = await unitOfWorkContext.GetUnitOfWork().TaxRateRepository.GetAsync(request.Code);
            return new BaseCommandResponse<TaxRateDto>() { Data = taxRateDto };
        }
    }
}
