/*
 * Requests a cheque book list through MediatR, with filter input from FilterModel and a ResultSet
 * of ChequeBookDto in reply.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

public sealed class GetChequeBookListQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ChequeBookDto>>>
{
}
