/*
 * MediatR request that carries one cheque code and an in/out flag, and is answered with a boolean
 * command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public class DeleteLastChequeOperationCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long ChequeCode { get; set; }
        public bool IsChequeIn { get; set; }
    }
}
