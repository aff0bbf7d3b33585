/*
 * Delete request that picks the bank account to remove by its code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;

public class DeleteBankAccountCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
