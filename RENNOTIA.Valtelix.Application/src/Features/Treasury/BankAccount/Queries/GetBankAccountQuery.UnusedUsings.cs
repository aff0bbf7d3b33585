/*
 * Request for a single bank account, answered with a BankAccountDto inside a BaseCommandResponse;
 * Code is the only input it carries.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using MediatR;
using AutoMapper;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Queries;

public class GetBankAccountQuery : IRequest<BaseCommandResponse<BankAccountDto>>
{
    public long Code { get; set; }
}
