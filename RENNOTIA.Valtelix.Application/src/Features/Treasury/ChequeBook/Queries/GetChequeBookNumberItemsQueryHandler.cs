/*
 * Handler for GetChequeBookNumberItemsQuery, answering with a ResultSet of CodeNameModel inside a
 * BaseCommandResponse; a unit-of-work source is its only state.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

internal sealed partial class GetChequeBookNumberItemsQueryHandler : IRequestHandler<GetChequeBookNumberItemsQuery,
    BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
