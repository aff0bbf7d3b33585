/*
 * Answers GetBankAccountItemsQuery with a ResultSet of bank account items. The request's Pos,
 * currency type, search text and selected code go straight to the repository of the current unit
 * of work.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Models;
using MediatR;
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Queries;

internal sealed class GetBankAccountItemsQueryHandler : IRequestHandler<GetBankAccountItemsQuery, BaseCommandResponse<ResultSet<BankAccountItemDto>>>
{
    /// <summary>
    /// Readonly; set once by the constructor.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetBankAccountItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<BankAccountItemDto>>> Handle(GetBankAccountItemsQuery request, CancellationToken cancellationToken)
    {
        // A null CurrencyTypeCode is passed on as is. SelectedCode from ComboItemParamDto also
        // reaches the repository.
        var result = await _unitOfWorkContext.GetUnitOfWork().BankAccountRepository.GetItemsAsync(request.Pos, request.CurrencyTypeCode, request.Search, request.SelectedCode);

        // The repository result is wrapped unchanged; no message is set.
        return new BaseCommandResponse<ResultSet<BankAccountItemDto>>
        {
            Data = result
        };
    }
}
