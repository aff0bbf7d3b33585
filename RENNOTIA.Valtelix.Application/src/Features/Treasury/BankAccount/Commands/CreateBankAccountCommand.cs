/*
 * MediatR command for a bank account. It takes its account fields from BankAccountParamDto, adds
 * an optional long Code, and expects a long back in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands
{
    public class CreateBankAccountCommand : BankAccountParamDto, IRequest<BaseCommandResponse<long>>
    {
        public long? Code { get; set; }
    }
}
