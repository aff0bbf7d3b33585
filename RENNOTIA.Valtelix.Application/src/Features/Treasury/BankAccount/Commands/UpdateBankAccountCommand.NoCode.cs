/*
 * Update request built on the same bank account fields as create, and answered with a boolean
 * result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;

public class UpdateBankAccountCommand : BankAccountParamDto, IRequest<BaseCommandResponse<bool>>;
