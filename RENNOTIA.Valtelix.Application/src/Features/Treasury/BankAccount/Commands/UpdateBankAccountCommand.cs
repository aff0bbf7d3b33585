/*
 * Carries the edited bank account, with the BankAccountParamDto fields plus the code of the
 * account to change.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands
{
    public class UpdateBankAccountCommand : BankAccountParamDto, IRequest<BaseCommandResponse<bool>>
    {


        /// <summary>
        /// Unlike the optional Code on CreateBankAccountCommand, this is a non-nullable long, so an
        /// omitted value arrives as zero.
        /// </summary>
        public long Code { get; set; }

    }
}
