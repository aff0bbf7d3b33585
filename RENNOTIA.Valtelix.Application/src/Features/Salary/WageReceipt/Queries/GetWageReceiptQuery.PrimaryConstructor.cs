/*
 * Fetches one wage receipt by its code through the wage receipt repository and wraps it in a
 * response. The handler does no existence check, so Data is whatever GetAsync returns for the
 * code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Queries;

public class GetWageReceiptQuery:IRequest<BaseCommandResponse<WageReceiptDto>>
{
    public long Code { get; set; }
}

internal sealed class GetWageReceiptQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetWageReceiptQuery,
    BaseCommandResponse<WageReceiptDto>>
{
    public async Task<BaseCommandResponse<WageReceiptDto>> Handle(GetWageReceiptQuery request, CancellationToken cancellationToken)
    {
        var data = await unitOfWorkContext.GetUnitOfWork().WageReceiptRepository.GetAsync(request.Code);

        return new BaseCommandResponse<WageReceiptDto> { Data = data };
    }
}
