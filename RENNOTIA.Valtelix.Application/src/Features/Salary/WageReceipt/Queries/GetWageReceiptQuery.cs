/*
 * Loads one wage receipt by its code through WageReceiptRepository.GetAsync and returns it as the
 * response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Queries;

public class GetWageReceiptQuery : IRequest<BaseCommandResponse<WageReceiptDto>>
{
    /// <summary>
    /// Code is used as given, and nothing in this file rejects zero or negative values.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class GetWageReceiptQueryHandler : IRequestHandler<GetWageReceiptQuery, BaseCommandResponse<WageReceiptDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetWageReceiptQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<WageReceiptDto>> Handle(GetWageReceiptQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The repository result is nullable and no not-found check follows, so an unknown code
        // yields a response whose Data is null rather than an error.
        WageReceiptDto? wageReceipt = await unitOfWork.WageReceiptRepository.GetAsync(request.Code);
        
        return new BaseCommandResponse<WageReceiptDto>
        {
            Data = wageReceipt
        };
    }
}
