/*
 * Request for a single bank account, looked up by its code and returned as a DTO.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Queries;

public class GetBankAccountQuery : IRequest<BaseCommandResponse<BankAccountDto>>
{
    public long Code { get; set; }
}
