/*
 * Serves a paged bank account list. GetAllBankAccountQuery inherits filter, sort and page number
 * from FilterModel, and MediatR routes it to GetAllBankAccountQueryHandler. The handler passes
 * those three values to the bank account repository and wraps the returned result set in a
 * BaseCommandResponse.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Models;
using MediatR;
using AutoMapper;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Queries;

public class GetAllBankAccountQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<BankAccountDto>>>
{


}

internal sealed class GetAllBankAccountQueryHandler : IRequestHandler<GetAllBankAccountQuery, BaseCommandResponse<ResultSet<BankAccountDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllBankAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<BankAccountDto>>> Handle(GetAllBankAccountQuery request, CancellationToken cancellationToken)
    {
        // The unit of work is taken from the context on each call. Filter, sort and page number
        // reach the repository unchanged, with no checks in this handler.
        var result = await _unitOfWorkContext.GetUnitOfWork().BankAccountRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<BankAccountDto>>
        {
            Data = result
        };
    }
}
