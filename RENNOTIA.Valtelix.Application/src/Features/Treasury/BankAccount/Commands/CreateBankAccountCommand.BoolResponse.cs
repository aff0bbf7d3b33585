/*
 * Create request for a bank account, carrying the shared bank account fields and answered with a
 * boolean result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;

public class CreateBankAccountCommand : BankAccountParamDto, IRequest<BaseCommandResponse<bool>>;
