/*
 * Handler for GetAllChequeBookSheetQuery, answering with a ResultSet of ChequeBookSheetDetailDto
 * inside a BaseCommandResponse; its only state is the unit-of-work source.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

internal sealed partial class GetAllChequeBookSheetQueryHandler : IRequestHandler<GetAllChequeBookSheetQuery,
    BaseCommandResponse<ResultSet<ChequeBookSheetDetailDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
}
