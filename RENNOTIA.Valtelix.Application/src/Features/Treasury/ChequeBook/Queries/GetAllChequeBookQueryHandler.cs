/*
 * Returns one page of cheque books for a GetAllChequeBookQuery, fetched through the unit of work's
 * ChequeBookRepository and wrapped as Data in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Queries;

internal sealed partial class GetAllChequeBookQueryHandler : IRequestHandler<GetAllChequeBookQuery,
    BaseCommandResponse<ResultSet<ChequeBookDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<ChequeBookDto>>> Handle(GetAllChequeBookQuery request, CancellationToken cancellationToken)
    {
        // Filtering, sorting and paging are left to the repository, and its result set is returned
        // without mapping.
        var items = await unitOfWorkContext.GetUnitOfWork().ChequeBookRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        // Only Data is filled. There is no try/catch, so any exception from the repository leaves
        // Handle instead of becoming an error response.
        return new BaseCommandResponse<ResultSet<ChequeBookDto>>
        {
            Data = items
        };
    }
}
