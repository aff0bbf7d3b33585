/*
 * Fetches one tax rate by its int Code from the repository and returns it in a
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Queries;

public class GetTaxRateQuery : IRequest<BaseCommandResponse<TaxRateDto>>
{
    public int Code
    {
        get;
        set;
    }
}
internal sealed class GetTaxRateQueryHandler(IUnitOfWorkContext unitOfWorkContext) :
    IRequestHandler<GetTaxRateQuery, BaseCommandResponse<TaxRateDto>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<TaxRateDto>> Handle(GetTaxRateQuery request,
        CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The DTO is returned exactly as GetAsync gives it, with no not-found check here.
        TaxRateDto taxRate = await unitOfWork.TaxRateRepository.GetAsync(request.Code);

        return new BaseCommandResponse<TaxRateDto>
        {
            Data = taxRate
        };
    }
}
