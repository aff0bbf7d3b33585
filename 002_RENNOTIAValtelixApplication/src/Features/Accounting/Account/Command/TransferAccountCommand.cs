using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account.Params;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Command
{
    /// <summary>
    /// Describes a transfer from one account to another.
    /// </summary>
    public class TransferAccountCommand : IRequest<BaseCommandResponse<bool>>
    {
        public AccountParamDto FromAccount { get; set; }
        public AccountParamDto ToAccount { get; set; }
    }
}
