/*
 * Names one bank account to delete; DeleteBankAccountCommandHandler also tries to remove its
 * detail account and reports true even when that step fails.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands
{
    public class DeleteBankAccountCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// The account is read by this code before deletion, so its name and detail account code
        /// remain for the message.
        /// </summary>
        public long Code { get; set; }
    }
}
