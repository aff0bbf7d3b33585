/*
 * Loads one fund-transfer request by its code and, when it is found, fills its local-date fields
 * from the stored dates before returning it in a command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Queries;

public class GetFundTransferRequestQuery : IRequest<BaseCommandResponse<FundTransferRequestDto?>>
{
    public long Code { get; set; }
}

internal sealed class GetFundTransferRequestQueryHandler : IRequestHandler<GetFundTransferRequestQuery, BaseCommandResponse<FundTransferRequestDto?>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetFundTransferRequestQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<FundTransferRequestDto?>> Handle(GetFundTransferRequestQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().FundTransferRequestRepository.GetAsync(request.Code);
        // A missing request is not treated as an error here, so the response comes back with Data
        // null.
        if (data != null)
        {
            data.DateLocal = DateExtensions.GetSystemDate(data.Date);
            // TrsDocumentDateLocal stays null when the request has no treasury document date.
            data.TrsDocumentDateLocal = data.TrsDocumentDate?.GetSystemDate();
        }

        return new BaseCommandResponse<FundTransferRequestDto?>
        {
            Data = data
        };
    }
}
