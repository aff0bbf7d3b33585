/*
 * Request naming the codes of fund transfer requests to delete, answered with a bool response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Commands;

public class DeleteFundTransferRequestCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Codes { get; set; }
}
