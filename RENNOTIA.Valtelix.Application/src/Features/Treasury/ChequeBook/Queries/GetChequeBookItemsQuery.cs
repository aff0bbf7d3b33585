/*
 * Defines a MediatR query for cheque book list items that adds optional currency type, bank
 * account and validity filters to the fields inherited from ComboItemParamDto. Its reply is a
 * ResultSet of ChequeBookItemsDto inside a BaseCommandResponse. The partial handler declared here
 * holds a unit-of-work context field.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

public class GetChequeBookItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ChequeBookItemsDto>>>
{
    public long? CurrencyTypeCode { get; set; }
    public long? BankAccountCode { get; set; }
    public bool? IsValid { get; set; }
}

internal sealed partial class GetChequeBookItemsQueryHandler : IRequestHandler<GetChequeBookItemsQuery,
    BaseCommandResponse<ResultSet<ChequeBookItemsDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
