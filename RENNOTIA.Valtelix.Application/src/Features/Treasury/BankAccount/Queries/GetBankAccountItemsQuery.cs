/*
 * Request for a short list of bank accounts as combo items, extended with a currency filter and
 * Pos and Wallet flags.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Queries;

public class GetBankAccountItemsQuery :
    ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<BankAccountItemDto>>>
{
    /// <summary>
    /// This is nullable, so the currency filter can be left out.
    /// </summary>
    public long? CurrencyTypeCode { get; set; }
    public bool Pos { get; set; }
    public bool Wallet { get; set; }
}
