/*
 * MediatR request carrying the fund-transfer fields, answered with a long-valued command response.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

public class CreateFundTransferRequestCommand
    : FundTransferRequestParamDto, IRequest<BaseCommandResponse<long>>
{
}
