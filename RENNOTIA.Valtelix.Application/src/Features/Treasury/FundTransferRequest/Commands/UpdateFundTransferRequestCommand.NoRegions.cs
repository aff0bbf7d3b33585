/*
 * Update request holding the fund transfer fields inherited from FundTransferRequestParamDto, plus
 * Code naming the request to change.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

public class UpdateFundTransferRequestCommand : FundTransferRequestParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
